// Stand-in for UnityEngine.Events.UnityEvent: listeners called in order.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> listeners = delegate { };

        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg) => listeners(arg);
    }

    public class UnityEvent<T0, T1>
    {
        private Action<T0, T1> listeners = delegate { };

        public void AddListener(Action<T0, T1> call) => listeners += call;
        public void Invoke(T0 arg0, T1 arg1) => listeners(arg0, arg1);
    }
}
