// Stand-in for Unity's Animator (not the engine): parameters, StringToHash, Play, speed, enabled, and state graphs that scene builders declare:
//   animator.AddState(name, length = 1)   first state added is the default, entered when the animator's object becomes active
//   state.Next(stateName)                 goes there at the tick after the state ends (without Next it stays, normalizedTime grows past 1)
//   state.EnterOn(parameter, value=null)  from any state: a trigger (value null, consumed) or a bool/int/float parameter set to value
//   state.Event(time, method, arg=null)   at that time in the state sends the method by name to the components of the animator's GameObject
//   state.Behaviour(smb)                  OnStateEnter/OnStateExit of a StateMachineBehaviour
// Full path hash is StringToHash("Base Layer." + name); animators advance once per frame after Update.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class AnimatorState
    {
        internal string name, next, param;
        internal float length;
        internal object value;
        internal List<(float time, string method, object arg)> events = new List<(float, string, object)>();
        internal List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        AnimatorState() { }
        internal AnimatorState(string name, float length) { this.name = name; this.length = length; }

        public AnimatorState Next(string stateName) { next = stateName; return this; }
        public AnimatorState EnterOn(string parameter, object value = null) { param = parameter; this.value = value; return this; }
        public AnimatorState Event(float time, string method, object arg = null) { events.Add((time, method, arg)); return this; }
        public AnimatorState Behaviour(StateMachineBehaviour b) { behaviours.Add(b); return this; }
    }

    public abstract class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        List<AnimatorState> m_States = new List<AnimatorState>();
        [NonSerialized] Dictionary<int, object> m_Params = new Dictionary<int, object>();
        [NonSerialized] AnimatorState m_Current;
        [NonSerialized] float m_Time, m_Prev;

        public float speed { get; set; } = 1f;
        // The graph's one layer ("Base Layer"); 0 while no state is declared, as an animator without a controller.
        public int layerCount => m_States.Count > 0 ? 1 : 0;

        public AnimatorState AddState(string name, float length = 1f)
        {
            var s = new AnimatorState(name, length);
            m_States.Add(s);
            return s;
        }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (var ch in name) { h ^= ch; h *= 16777619; }
            return (int)h;
        }

        public void SetTrigger(string name) => Set(StringToHash(name), Trigger.Set);
        public void SetTrigger(int id) => Set(id, Trigger.Set);
        public void SetBool(string name, bool value) => Set(StringToHash(name), value);
        public void SetBool(int id, bool value) => Set(id, value);
        public bool GetBool(string name) => m_Params.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => Set(StringToHash(name), value);
        // An animator whose object is inactive ignores its parameters, as in Unity.
        void Set(int id, object value) { if (Playing()) m_Params[id] = value; }
        bool Playing()
        {
            if (gameObject.activeInHierarchy) return true;
            Debug.LogWarning("Animator is not playing an AnimatorController");
            return false;
        }
        enum Trigger { Set }

        // Without a normalizedTime, Play leaves a state that is already playing as it is (as Unity does).
        public void Play(string stateName) => Play(StringToHash(stateName));
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var s = m_States.FirstOrDefault(x => StringToHash(x.name) == stateNameHash || StringToHash("Base Layer." + x.name) == stateNameHash);
            if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            if (!Playing()) return;
            if (float.IsNegativeInfinity(normalizedTime)) { if (s != m_Current) Enter(s, 0f); }
            else Enter(s, normalizedTime * s.length);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(m_Current);
        AnimatorStateInfo Info(AnimatorState s) => s == null ? default : new AnimatorStateInfo
        {
            fullPathHash = StringToHash("Base Layer." + s.name),
            shortNameHash = StringToHash(s.name),
            normalizedTime = s.length > 0 ? m_Time / s.length : 1f,
        };

        internal override void EngineEnable()
        {
            if (m_Current != null) return;
            m_Params.Clear();
            if (m_States.Count > 0) Enter(m_States[0], 0f);
        }
        internal override void EngineDisable() { if (!gameObject.activeInHierarchy || destroyed) m_Current = null; }

        void Enter(AnimatorState s, float time)
        {
            if (m_Current != null) foreach (var b in m_Current.behaviours) Host.Guard(() => b.OnStateExit(this, Info(m_Current), 0));
            m_Current = s; m_Time = time; m_Prev = time > 0 ? time : -1f;
            foreach (var b in s.behaviours) Host.Guard(() => b.OnStateEnter(this, Info(s), 0));
        }

        internal void Tick(float dt)
        {
            foreach (var s in m_States)
            {
                if (s.param == null || !m_Params.TryGetValue(StringToHash(s.param), out var v)) continue;
                if (s.value == null && v is Trigger) { m_Params.Remove(StringToHash(s.param)); Enter(s, 0f); }
                else if (s.value != null && s != m_Current && Matches(v, s.value)) Enter(s, 0f);
            }
            if (m_Current == null) return;
            // A state that reached its end is still reported for that frame; it moves on at the next tick, as Unity's exit-time transition.
            if (m_Current.next != null && m_Time >= m_Current.length) Enter(m_States.First(x => x.name == m_Current.next), 0f);
            var cur = m_Current;
            m_Time += dt * speed;
            foreach (var e in cur.events.Where(e => e.time > m_Prev && e.time <= m_Time).ToList())
            {
                var receivers = gameObject.comps.Where(c => Host.Method(c.GetType(), e.method) != null).ToList();
                if (receivers.Count == 0) Debug.LogError("'" + name + "' AnimationEvent '" + e.method + "' has no receiver!");
                foreach (var c in receivers) Host.Send(c, e.method, e.arg);
                if (m_Current != cur) return;
            }
            m_Prev = m_Time;
        }

        static bool Matches(object v, object want) =>
            v is Trigger ? false : v is bool || want is bool ? Equals(v, want) : Convert.ToDouble(v) == Convert.ToDouble(want);
    }
}
