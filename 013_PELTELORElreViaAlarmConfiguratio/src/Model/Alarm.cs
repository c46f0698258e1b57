using System;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// One alarm of an alarm group or template: what it watches, its alarm class, the latch
    /// variables read when it comes, and the text-list IDs of its messages.
    /// </summary>
    public class Alarm : IAlarm4
    {
        public Alarm(string stID, Observation observation, string stAlarmClass)
        {
            ID = stID;
            Observation = observation;
            FullAlarmClassName = stAlarmClass;
            Deactivation = string.Empty;
            LatchVariables = new List<string>();
            MessageIDs = new List<string>();
        }

        public string ID { get; set; }

        public Observation Observation { get; set; }

        public IObservationType ObservationType
        {
            get { return Observation; }
        }

        public string Deactivation { get; set; }

        public string FullAlarmClassName { get; set; }

        public List<string> LatchVariables { get; }

        public List<string> MessageIDs { get; }

        public int CountLatchVariables
        {
            get { return LatchVariables.Count; }
        }

        public int CountMessages
        {
            get { return MessageIDs.Count; }
        }

        public string GetMessageID(int iMessage)
        {
            return iMessage >= 1 && iMessage <= MessageIDs.Count ? MessageIDs[iMessage - 1] : null;
        }

        public IAlarmClassObject GetAlarmClass(int nProjectHandle)
        {
            return GetAlarmClass2(nProjectHandle, Guid.Empty);
        }

        public IAlarmClassObject GetAlarmClass2(int nProjectHandle, Guid applicationGuid)
        {
            IAlarmClassObject alarmClass = AlarmObjectUtilities.FindAlarmClass(nProjectHandle, FullAlarmClassName);
            if (alarmClass == null)
                throw new AlarmClassNotFoundException(FullAlarmClassName);
            return alarmClass;
        }

        /// <summary>All expressions the alarm evaluates.</summary>
        internal IEnumerable<string> DetermineExpressions()
        {
            var expressions = new List<string>();
            if (Observation != null)
                expressions.AddRange(new[] { Observation.Expression, Observation.LowerBound, Observation.UpperBound, Observation.Hysteresis });
            expressions.Add(Deactivation);
            expressions.AddRange(LatchVariables);
            return expressions.Where(e => !string.IsNullOrWhiteSpace(e));
        }
    }

    /// <summary>
    /// What an alarm watches: the expression, and for limits and ranges the bounds with their
    /// hysteresis.
    /// </summary>
    public class Observation : IAreaObservation
    {
        public Observation(ObservationType type, string stExpression)
        {
            Type = type;
            Expression = stExpression;
        }

        public ObservationType Type { get; set; }

        public string Expression { get; set; }

        public string LowerBound { get; set; }

        public string UpperBound { get; set; }

        public string Hysteresis { get; set; }

        /// <summary>How the lower bound compares with the expression of a range: "&lt;" or "&lt;=".</summary>
        public string LowerBoundOperator { get; set; } = "<=";

        /// <summary>How the expression of a range compares with the upper bound: "&lt;" or "&lt;=".</summary>
        public string UpperBoundOperator { get; set; } = "<=";

        /// <summary>
        /// The condition under which the alarm is active, in IEC code; null for kinds whose state
        /// is not a condition (change and event).
        /// </summary>
        public string Condition
        {
            get
            {
                switch (Type)
                {
                    case ObservationType.Digital:
                        return string.Format("({0})", Expression);
                    case ObservationType.UpperLimit:
                        return string.Format("({0}) > ({1})", Expression, UpperBound);
                    case ObservationType.LowerLimit:
                        return string.Format("({0}) < ({1})", Expression, LowerBound);
                    case ObservationType.InsideRange:
                        return string.Format("({1}) {3} ({0}) AND ({0}) {4} ({2})", Expression, LowerBound, UpperBound, LowerBoundOperator, UpperBoundOperator);
                    case ObservationType.OutsideRange:
                        return string.Format("NOT (({1}) {3} ({0}) AND ({0}) {4} ({2}))", Expression, LowerBound, UpperBound, LowerBoundOperator, UpperBoundOperator);
                    default:
                        return null;
                }
            }
        }
    }
}
