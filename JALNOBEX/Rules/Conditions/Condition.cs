/*
 * Defines a serializable rule condition tree: a node either compares one named member with a
 * target string, or combines child conditions with And/Or under a scope. Create turns an event
 * recording condition into a single-event And node of Equal leaves through ConditionBuilder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Rules.Conditions
{
    /// <summary>
    /// Leaves set MemberName, Operator and TargetValue; group nodes set Operator and Conditions,
    /// and take Scope from the builder that made them.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/Condition")]
    public class Condition
    {
        [HelpInfo( "Match the value of this member." )]
        [DataMember]
        public string MemberName { get; set; }

        [HelpInfo( "When child conditions aren't empty use And/Or, otherwise use other operators to match the member's value with the target value." )]
        [DataMember]
        public Operators Operator { get; set; }

        [HelpInfo( "The value to match against." )]
        [DataMember]
        public string TargetValue { get; set; }

        [HelpInfo( "Child conditions." )]
        [DataMember]
        public List<Condition> Conditions { get; set; }

        [HelpInfo( "The scope of the condition." )]
        [DataMember]
        public ConditionScope Scope { get; set; }

        /// <summary>
        /// Leaves get Scope None and only the root gets SingleEvent. Each leaf uses a member name
        /// that EventKeyValuesContainer.Update recognises, in the order EventState, EventType,
        /// optional SourceId, SourceType.
        /// </summary>
        public static Condition Create( EventRecordingCondition eventRecordingCondition )
        {
            var conditions = new List<Condition>
            {
                new Condition { TargetValue = eventRecordingCondition.EventState.ToString(), MemberName = "EventState", Operator = Operators.Equal, Scope = ConditionScope.None },
                new Condition { TargetValue = eventRecordingCondition.EventType.ToString(), MemberName = "EventType", Operator = Operators.Equal, Scope = ConditionScope.None }
            };
            // An empty SourceId adds no leaf, so the result pins no source id; a non-empty id
            // yields four children, an empty one three.
            if ( eventRecordingCondition?.SourceId != Guid.Empty )
                conditions.Add( new Condition { TargetValue = eventRecordingCondition.SourceId.ToString(), MemberName = "SourceId", Operator = Operators.Equal, Scope = ConditionScope.None } );
            conditions.Add( new Condition { TargetValue = eventRecordingCondition.SourceType.ToString(), MemberName = "SourceType", Operator = Operators.Equal, Scope = ConditionScope.None } );
            return ConditionBuilder.Create( ConditionScope.SingleEvent ).And( conditions.ToArray() );
        }

    }
}
