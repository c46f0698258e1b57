/*
 * Builds generated identifiers from an alarm group template name: a function block name and
 * indexed instance names.
 */
namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
    abstract class AlarmGroupUtilities
    {
        internal static string GetAlarmGroupTemplateFbName(string stAlarmGroupTemplate)
        {
            return $"{stAlarmGroupTemplate}__FB";
        }

        internal static string GetAlarmGroupTemplateFbInstanceNames(string alarmTemplateFbName, int idx)
        {
            // For example, name "T__FB" and idx 2 give "gen_Inst_T__FB_2".
            return $"gen_Inst_{alarmTemplateFbName}_{idx}";
        }

    }
}
