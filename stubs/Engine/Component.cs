// Stand-in for Unity's Component, Behaviour, MonoBehaviour, coroutines and yield instructions (not the engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        [NonSerialized] internal bool awoken, onEnabled, started;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!awoken || destroyed || !gameObject.activeInHierarchy) return;
                if (value) Enable(); else Disable();
            }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;

        internal void Activate()
        {
            if (!awoken) { awoken = true; Host.Send(this, "Awake"); }
            if (m_Enabled && !onEnabled && !destroyed && gameObject.activeInHierarchy) Enable();
        }
        internal void Enable() { onEnabled = true; EngineEnable(); Host.Send(this, "OnEnable"); }
        internal void Disable()
        {
            if (!onEnabled) return;
            onEnabled = false;
            EngineDisable();
            Host.Send(this, "OnDisable");
        }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            Host.Step(co);
            return co;
        }
        /// <summary>
        /// Only the IEnumerator form is here; Unity can also stop a coroutine by its Coroutine
        /// handle or by method name.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.coroutines.Where(c => c.owner == (object)this && c.routine == routine).ToList()) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in Host.coroutines.Where(c => c.owner == (object)this).ToList()) c.Stop(); }

        /// <summary>
        /// Unity also has InvokeRepeating, CancelInvoke and IsInvoking, which this stub lacks.
        /// </summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.time + time });

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> wait;
        internal Coroutine waitingOn;
        internal bool done;
        internal int stepFrame = -1;
        internal void Stop() { done = true; Host.coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
}
