// Stand-in for Boo.Lang.GenericGeneratorEnumerator<T> (the state machine of a compiled Boo/UnityScript generator).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        // The state MoveNext resumes from; 0 at the start.
        protected int _state;
        protected T _current;

        public T Current
        {
            get { return _current; }
        }

        object IEnumerator.Current
        {
            get { return _current; }
        }

        public abstract bool MoveNext();

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }

        // Hands out value and resumes at state on the next MoveNext.
        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }

        // Hands out the default value (null: wait one frame) and resumes at state.
        protected bool YieldDefault(int state)
        {
            _state = state;
            _current = default(T);
            return true;
        }
    }
}
