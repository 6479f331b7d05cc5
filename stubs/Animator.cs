// Stand-in for the Unity engine's Animator (UnityEngine): parameters and a plain state machine that
// the host describes in code, running the states' StateMachineBehaviours. No animation is played.
// A plain replacement; see README.md.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Component
    {
        private readonly List<State> states = new List<State>();
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private State current;
        private float timeInState;
        private int updates;

        /// <summary>The state playing now, or null.</summary>
        public string StateName => current?.name;

        /// <summary>The names of the bools that are on, for the host's screen.</summary>
        public IEnumerable<string> BoolsOn => bools.Where(b => b.Value).Select(b => b.Key);

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetFloat(string name, float value) => values[name] = value;

        public void SetInteger(string name, int value) => values[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        /// <summary>
        /// Describes a state of the controller, which Unity keeps in an asset. It is entered when its
        /// condition becomes true: parts joined by '&amp;', each a trigger or bool name, "!Name" for a
        /// bool that is false, "Name>N" for an integer above N; an empty condition holds at the
        /// animator's first update. Triggers of the condition are used up on entering. At normalized
        /// time 1, or when another state is entered, the state exits.
        /// </summary>
        public void AddState(string name, string condition, float length, params StateMachineBehaviour[] behaviours)
        {
            State state = new State { name = name, condition = condition.Split('&'), length = length, behaviours = behaviours };
            state.held = Holds(state);
            states.Add(state);
        }

        internal void Tick(float deltaTime)
        {
            updates++;
            State entered = null;
            foreach (State state in states)
            {
                if (Holds(state) && !state.held)
                {
                    entered = state;
                    Exit(current == null ? 0f : timeInState / current.length);
                    triggers.ExceptWith(state.condition);
                    current = state;
                    timeInState = 0f;
                    Run(b => b.OnStateEnter(this, new AnimatorStateInfo(), 0));
                }
                state.held = Holds(state);
            }
            if (current != null && current != entered)
            {
                timeInState += deltaTime;
                float normalizedTime = timeInState / current.length;
                if (normalizedTime >= 1f)
                {
                    Exit(1f);
                }
                else
                {
                    Run(b => b.OnStateUpdate(this, new AnimatorStateInfo { normalizedTime = normalizedTime }, 0));
                }
            }
        }

        private bool Holds(State state) => state.condition.All(part =>
            part == "" ? updates == 1
            : part[0] == '!' ? !GetBool(part.Substring(1))
            : part.Contains('>') ? values.GetValueOrDefault(part.Split('>')[0]) > float.Parse(part.Split('>')[1], CultureInfo.InvariantCulture)
            : triggers.Contains(part) || GetBool(part));

        private void Exit(float normalizedTime)
        {
            if (current != null)
            {
                Run(b => b.OnStateExit(this, new AnimatorStateInfo { normalizedTime = normalizedTime }, 0));
                current = null;
            }
        }

        private void Run(System.Action<StateMachineBehaviour> callback)
        {
            foreach (StateMachineBehaviour behaviour in current.behaviours)
            {
                Engine.Guard(() => callback(behaviour));
            }
        }

        private class State
        {
            public string name;
            public string[] condition;
            public float length;
            public StateMachineBehaviour[] behaviours;
            public bool held;
        }
    }
}
