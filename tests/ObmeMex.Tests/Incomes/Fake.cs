#if PROGRAM_TESTS
// Needs the program (src/ObmeMex.csproj) referenced and a display (xvfb-run: WaitCursor uses Cursors).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace ObmeMex.Tests.Incomes
{
    /// <summary>A stand-in for an interface: answers calls by name, records them, keeps the handlers of its events.</summary>
    public class Fake<T> : RealProxy where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> _answers = new Dictionary<string, Func<object[], object>>();
        private readonly Dictionary<string, Delegate> _events = new Dictionary<string, Delegate>();

        public Fake() : base(typeof(T))
        {
            Calls = new List<KeyValuePair<string, object[]>>();
            Object = (T)GetTransparentProxy();
        }

        public T Object { get; private set; }

        public List<KeyValuePair<string, object[]>> Calls { get; private set; }

        public Fake<T> On(string method, Func<object[], object> answer)
        {
            _answers[method] = answer;
            return this;
        }

        public void Raise(string eventName, EventArgs e)
        {
            Delegate handler;
            if (_events.TryGetValue(eventName, out handler) && handler != null)
                handler.DynamicInvoke(Object, e);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var name = call.MethodName;
            var args = call.Args;
            Calls.Add(new KeyValuePair<string, object[]>(name, args));
            object result = null;
            Delegate handler;
            if (name.StartsWith("add_"))
            {
                _events.TryGetValue(name.Substring(4), out handler);
                _events[name.Substring(4)] = Delegate.Combine(handler, (Delegate)args[0]);
            }
            else if (name.StartsWith("remove_"))
            {
                if (_events.TryGetValue(name.Substring(7), out handler))
                    _events[name.Substring(7)] = Delegate.Remove(handler, (Delegate)args[0]);
            }
            else
            {
                Func<object[], object> answer;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                if (_answers.TryGetValue(name, out answer)) result = answer(args);
                else if (returnType.IsValueType && returnType != typeof(void)) result = Activator.CreateInstance(returnType);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
#endif
