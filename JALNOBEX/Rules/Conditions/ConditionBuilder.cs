/*
 * Builds Condition trees fluently. A builder carries only a scope, which it stamps on the And/Or
 * group nodes it creates, while leaves from Equal and Predicate get none. Function-based overloads
 * hand each child a fresh builder, so nested groups get the default scope None. ScheduleCondition
 * uses them to match an active schedule event for one or several schedule ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Rules.Conditions
{
    public class ConditionBuilder
    {
        public ConditionScope Scope { get; private set; }

        /// <summary>
        /// Outside callers must go through Create to set a scope.
        /// </summary>
        private ConditionBuilder( ) { }

        public static ConditionBuilder Create( ConditionScope scope )
        {
            return new ConditionBuilder { Scope = scope };
        }

        /// <summary>
        /// Each function runs against a new builder, not this one, and its result is appended in
        /// argument order.
        /// </summary>
        private Condition Or( params Func<ConditionBuilder, Condition>[] args )
        {
            var root = new Condition { Operator = Operators.Or, Conditions = new List<Condition>(), Scope = Scope };
            args.ForEach( func => root.Conditions.Add( func.Invoke( new ConditionBuilder( ) ) ) );
            return root;
        }
        /// <summary>
        /// Wraps the given conditions as they are, in order, under one Or node; no arguments give
        /// an Or with an empty child list.
        /// </summary>
        public Condition Or( params Condition[] args )
        {
            var root = new Condition { Operator = Operators.Or, Conditions = new List<Condition>(), Scope = Scope };
            args.ForEach( cond => root.Conditions.Add( cond ) );
            return root;
        }

        private Condition And( params Func<ConditionBuilder, Condition>[] args )
        {
            var root = new Condition { Operator = Operators.And, Conditions = new List<Condition>(), Scope = Scope };
            args.ForEach( func => root.Conditions.Add( func.Invoke( new ConditionBuilder( ) ) ) );
            return root;
        }
        public Condition And( params Condition[] args )
        {
            var root = new Condition { Operator = Operators.And, Conditions = new List<Condition>(), Scope = Scope };
            args.ForEach( cond => root.Conditions.Add( cond ) );
            return root;
        }

        public Condition Equal( string member, string value )
        {
            return Predicate( member, Operators.Equal, value );
        }

        /// <summary>
        /// Leaves keep the default Scope None and a null Conditions list.
        /// </summary>
        public Condition Predicate( string member, Operators @operator, string value )
        {
            return new Condition { MemberName = member, Operator = @operator, TargetValue = value };
        }

        /// <summary>
        /// Result is an And of SourceType, EventType and EventState equal to their schedule values,
        /// plus the source id part from GetOrSingle.
        /// </summary>
        public static Condition ScheduleCondition( params Guid[] schedules )
        {
            return Create( ConditionScope.SingleEvent ).And( new Func<ConditionBuilder, Condition>[]
            {
                b => b.Equal( "SourceType", SourceType.Schedule.ToString() ),
                b => b.Equal( "EventType", EventType.Schedule.ToString() ),
                b => b.Equal( "EventState", EventState.Active.ToString() ),
                b => {
                    return GetOrSingle( schedules, b );
                },
            } );
        }

        /// <summary>
        /// Needs at least one id: one id gives a single Equal leaf, two or more an Or with one
        /// Equal leaf per id; an empty array fails at schedules[0].
        /// </summary>
        static private Condition GetOrSingle( Guid[] schedules, ConditionBuilder b )
        {
            if ( schedules.Length > 1 )
                return b.Or( schedules.Select( sid => new Func<ConditionBuilder, Condition>( pb => pb.Equal( "SourceId", sid.ToString( ) ) ) ).ToArray( ) );
            return b.Equal( "SourceId", schedules[0].ToString( ) );
        }
    }
}
