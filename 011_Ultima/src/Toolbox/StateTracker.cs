/*
 * Tracks a value that Enter and Exit transform in pairs, derives a state from it and calls an
 * optional callback only when a transition changes that state. Enter returns the tracker, so a
 * using block over Enter() runs Exit through Dispose when the block ends. The state is recomputed
 * from the value on every read, never cached.
 */
using System;

namespace Ultima.Toolbox
{
    public class StateTracker<TInput, TOutput> : IDisposable
    {
        private TInput InternalValue { get; set; }

        private Func<TInput, TInput> EnterFunction { get; set; }

        private Func<TInput, TInput> ExitFunction { get; set; }

        private Func<TInput, TOutput> StateFunction { get; set; }

        private Action<TOutput> StateChangedAction { get; set; }

        /// <summary>
        /// Any function or the callback may be null: a null function leaves the value unchanged,
        /// and a null state function yields default(TOutput).
        /// </summary>
        public StateTracker(TInput value, Func<TInput, TInput> enterFunc, Func<TInput, TInput> exitFunc, Func<TInput, TOutput> stateFunc, Action<TOutput> stateChangedAction)
        {
            InternalValue = value;
            EnterFunction = enterFunc;
            ExitFunction = exitFunc;
            StateFunction = stateFunc;
            StateChangedAction = stateChangedAction;
        }

        public StateTracker(Func<TInput, TInput> enterFunc, Func<TInput, TInput> exitFunc, Func<TInput, TOutput> stateFunc) : 
            this(default(TInput), enterFunc, exitFunc, stateFunc, null)
        { }

        public StateTracker(Func<TInput, TInput> enterFunc, Func<TInput, TInput> exitFunc, Func<TInput, TOutput> stateFunc, Action<TOutput> stateChangedAction) : 
            this(default(TInput), enterFunc, exitFunc, stateFunc, stateChangedAction)
        { }

        public TOutput CurrentState
        {
            get
            {
                if (StateFunction != null)
                {
                    return StateFunction(InternalValue);
                }
                return default(TOutput);
            }
        }

        /// <summary>
        /// With enter x =&gt; x + 1, exit x =&gt; x - 1 and state x =&gt; x &gt; 0, starting from
        /// 0, Enter makes 1 and the state flips from false to true, so the callback fires; a nested
        /// Enter makes 2, the state stays true and nothing fires.
        /// </summary>
        public StateTracker<TInput, TOutput> Enter()
        {
            TOutput oldVal = CurrentState;
            if (EnterFunction != null)
            {
                InternalValue = EnterFunction(InternalValue);
            }

            if (!Equals(CurrentState, oldVal))
            {
                CurrentStateChanged();
            }
            return this;
        }

        public void Exit()
        {
            TOutput oldVal = CurrentState;
            if (ExitFunction != null)
            {
                InternalValue = ExitFunction(InternalValue);
            }

            if (!Equals(CurrentState, oldVal))
            {
                CurrentStateChanged();
            }
        }

        void IDisposable.Dispose()
        {
            Exit();
        }

        /// <summary>
        /// The callback receives the state recomputed after the transition.
        /// </summary>
        private void CurrentStateChanged()
        {
            if (StateChangedAction != null)
                StateChangedAction(CurrentState);
        }
    }
}
