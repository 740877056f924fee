using System;
using System.Collections.Generic;

namespace ZENVORIA
{
    /// <summary>
    /// Coroutines stepped by their owner instead of the engine: each Update runs the sequence to
    /// its next "yield return null". ControlFlow.Call runs a nested sequence to its end before the
    /// caller continues.
    /// </summary>
    public static class GraphCoroutines
    {
        public class Instruction
        {
        }

        private class CallInstruction : Instruction
        {
            public IEnumerable<Instruction> Callee;
        }

        public static class ControlFlow
        {
            public static Instruction Call(IEnumerable<Instruction> callee)
            {
                return new CallInstruction { Callee = callee };
            }
        }

        public class GraphCoroutine : IDisposable
        {
            private readonly Stack<IEnumerator<Instruction>> stack = new Stack<IEnumerator<Instruction>>();

            public GraphCoroutine(IEnumerable<Instruction> routine)
            {
                if (routine != null)
                {
                    stack.Push(routine.GetEnumerator());
                }
            }

            public bool IsDone
            {
                get { return stack.Count == 0; }
            }

            /// <summary>
            /// Runs to the next frame yield; returns false once the coroutine has finished.
            /// </summary>
            public bool Update()
            {
                while (stack.Count > 0)
                {
                    IEnumerator<Instruction> current = stack.Peek();
                    if (!current.MoveNext())
                    {
                        stack.Pop().Dispose();
                        continue;
                    }
                    CallInstruction call = current.Current as CallInstruction;
                    if (call == null)
                    {
                        return true;
                    }
                    if (call.Callee != null)
                    {
                        stack.Push(call.Callee.GetEnumerator());
                    }
                }
                return false;
            }

            public void Dispose()
            {
                while (stack.Count > 0)
                {
                    stack.Pop().Dispose();
                }
            }
        }
    }
}
