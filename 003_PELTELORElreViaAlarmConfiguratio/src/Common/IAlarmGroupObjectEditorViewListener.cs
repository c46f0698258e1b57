using _3S.ElreVia.AlarmConfigurationEditors.Languages;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common
{
    /// <summary>What the detail views of the alarm group editor tell of the user's edits of the selected alarm.</summary>
    internal interface IAlarmGroupObjectEditorViewListener
    {
        void ObservedExpressionChanged(ObservationType observationType, string stExpression);

        void LowerBoundOperatorChanged(ObservationType observationType, OperatorAdapter operatorAdapter);

        void LowerBoundExpressionChanged(ObservationType observationType, string stExpression);

        void UpperBoundOperatorChanged(ObservationType observationType, OperatorAdapter operatorAdapter);

        void UpperBoundExpressionChanged(ObservationType observationType, string stExpression);

        void HysteresisExpressionChanged(ObservationType observationType, string stExpression);
    }
}
