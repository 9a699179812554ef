/*
 * Tracks runtime state for conditions compiled into a predicate over SystemEvent. The single-event
 * variant remembers the latest event per source and reports when the combined result flips;
 * ConditionStateChecker only reads the stored State.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common.Events;

namespace JALNOBEX.Rules.State
{
    class ConditionStateChecker
    {
        public bool CheckState( RuntimeCondition holder )
        {
            return holder.State;
        }
    }

    class SingleEventRuntimeCondition : RuntimeCondition
    {
        /// <summary>
        /// Latest event per SourceId; it grows with each new source and nothing here removes
        /// entries.
        /// </summary>
        private Dictionary<Guid, SystemEvent> lastEvents = new Dictionary<Guid, SystemEvent>();

        private bool? lastState;

        public SingleEventRuntimeCondition( Func<SystemEvent, bool> func ) : base( func )
        {
        }

        /// <summary>
        /// State is true if any source's latest event matches. The first call returns State; later
        /// calls return true only when State changes. Example: A matches (true), B fails while A
        /// still matches (false), then A fails (true).
        /// </summary>
        public override bool Evaluate( SystemEvent systemEvent )
        {
            if ( lastEvents.ContainsKey( systemEvent.SourceId ) )
            {
                lastEvents[systemEvent.SourceId] = systemEvent;
            }
            else
                lastEvents.Add( systemEvent.SourceId, systemEvent );

            State = false;
            foreach ( var evt in lastEvents.Values )
            {
                State = State | CompiledFunc( evt );
            }
            // Set to the current event even when only another source's stored event matched.
            if ( State )
                TriggerEvent = systemEvent;

            if ( lastState.HasValue )
            {
                var containsChange = State != lastState.Value;
                lastState = State;
                return containsChange;
            }

            lastState = State;
            return State;
        }
    }

    abstract class RuntimeCondition
    {
        public RuntimeCondition( Func<SystemEvent, bool> compiledFunc )
        {
            CompiledFunc = compiledFunc;
        }

        public SystemEvent TriggerEvent { get; protected set; }
        public bool State { get; protected set; }

        public abstract bool Evaluate( SystemEvent systemEvent );

        protected Func<SystemEvent, bool> CompiledFunc { get; private set; }
    }
}
