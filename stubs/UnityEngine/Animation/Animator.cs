// Stand-in for Unity's UnityEngine.Animator: parameters and a plain state machine player (no clips, no blending,
// transitions are instant). Driven by Engine.StepAnimators after Update.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		sealed class Param
		{
			public AnimatorControllerParameterType Type;
			public float Float;
			public bool Bool;
		}

		sealed class Layer
		{
			public StateMachine Root;
			public State State, Pending;
			public float Time, PendingTime;
			public bool Fresh;
		}

		[SerializeField] RuntimeAnimatorController m_Controller;
		[SerializeField] bool m_ApplyRootMotion;
		bool m_Bound;
		int m_Generation;
		RuntimeAnimatorController m_BoundTo;
		readonly Dictionary<string, Param> m_Params = new Dictionary<string, Param>();
		readonly Dictionary<StateMachineBehaviour, StateMachineBehaviour> m_Copies =
			new Dictionary<StateMachineBehaviour, StateMachineBehaviour>(ReferenceEqualityComparer.Instance);
		Layer[] m_Layers = new Layer[0];

		// Setting another controller rebinds: parameters back to their defaults, the default state entered on the
		// next update, fresh copies of the behaviours.
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				if (ReferenceEquals(value, m_Controller) && m_Bound) return;
				// As in Unity, another override of the same controller keeps the current state and parameters.
				bool same = m_Bound && value != null && m_Controller != null && ReferenceEquals(value.Resolve(), m_Controller.Resolve());
				m_Controller = value;
				if (same) m_BoundTo = value;
				else Bind();
			}
		}

		public bool applyRootMotion { get { return m_ApplyRootMotion; } set { m_ApplyRootMotion = value; } }

		public void SetBool(string name, bool value) { Param p = Find(name, AnimatorControllerParameterType.Bool); if (p != null) p.Bool = value; }
		public bool GetBool(string name) { Param p = Find(name, AnimatorControllerParameterType.Bool); return p != null && p.Bool; }
		public void SetFloat(string name, float value) { Param p = Find(name, AnimatorControllerParameterType.Float); if (p != null) p.Float = value; }
		public float GetFloat(string name) { Param p = Find(name, AnimatorControllerParameterType.Float); return p != null ? p.Float : 0f; }
		public void SetTrigger(string name) { Param p = Find(name, AnimatorControllerParameterType.Trigger); if (p != null) p.Bool = true; }

		// Goes to the named state (short name or full path) at the next update; a state already playing is kept
		// unless a normalizedTime is given.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			EnsureBound();
			for (int i = 0; i < m_Layers.Length; i++)
			{
				if (layer >= 0 && i != layer) continue;
				State s = FindState(m_Layers[i].Root, stateName);
				if (s == null) continue;
				m_Layers[i].Pending = s;
				m_Layers[i].PendingTime = normalizedTime;
				return;
			}
		}

		// CRC-32 of the name, as Unity's hashes.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
			}
			return (int)~crc;
		}

		// ---- binding ----

		internal void Bind()
		{
			m_Generation++;
			m_Bound = true;
			m_BoundTo = m_Controller;
			m_Params.Clear();
			m_Copies.Clear();
			AnimatorController ctrl = m_Controller != null ? m_Controller.Resolve() : null;
			m_Layers = new Layer[ctrl != null ? ctrl.Layers.Count : 0];
			if (ctrl == null) return;
			foreach (AnimatorController.Parameter p in ctrl.Parameters)
				m_Params[p.Name] = new Param { Type = p.Type, Float = p.Float, Bool = p.Type != AnimatorControllerParameterType.Trigger && p.Bool };
			for (int i = 0; i < m_Layers.Length; i++)
			{
				m_Layers[i] = new Layer { Root = ctrl.Layers[i] };
				CopyBehaviours(ctrl.Layers[i]);
			}
		}

		// Unity 5 rebinds an Animator when it is enabled again (its object activated or the component enabled).
		internal override void EngineEnable() { Bind(); }

		void EnsureBound()
		{
			if (!m_Bound || !ReferenceEquals(m_BoundTo, m_Controller)) Bind();
		}

		void CopyBehaviours(Node n)
		{
			foreach (StateMachineBehaviour b in n.Behaviours)
			{
				StateMachineBehaviour c = (StateMachineBehaviour)Activator.CreateInstance(b.GetType(), true);
				Engine.CopySerialized(b, c);
				c.name = b.name;
				m_Copies[b] = c;
			}
			StateMachine m = n as StateMachine;
			if (m == null) return;
			foreach (State s in m.States) CopyBehaviours(s);
			foreach (StateMachine sm in m.StateMachines) CopyBehaviours(sm);
		}

		Param Find(string name, AnimatorControllerParameterType type)
		{
			EnsureBound();
			Param p;
			return name != null && m_Params.TryGetValue(name, out p) && p.Type == type ? p : null;
		}

		static State FindState(StateMachine m, string name)
		{
			foreach (State s in m.States)
				if (s.Name == name || s.FullPath == name) return s;
			foreach (StateMachine sm in m.StateMachines)
			{
				State s = FindState(sm, name);
				if (s != null) return s;
			}
			return null;
		}

		// ---- update ----

		internal void Step(float dt)
		{
			EnsureBound();
			int gen = m_Generation;
			for (int i = 0; i < m_Layers.Length && gen == m_Generation; i++) StepLayer(i, m_Layers[i], dt);
		}

		void StepLayer(int li, Layer L, float dt)
		{
			if (L.Pending != null)
			{
				State to = L.Pending;
				L.Pending = null;
				if (to != L.State || !float.IsNegativeInfinity(L.PendingTime))
				{
					Switch(li, L, to, null, null, float.IsNegativeInfinity(L.PendingTime) ? 0f : L.PendingTime);
					return;
				}
			}
			if (L.State == null)
			{
				// First update: the root's Entry leads to the default state.
				List<StateMachine> entered = new List<StateMachine>();
				State first = EnterMachine(L.Root, entered, false);
				if (first != null) Switch(li, L, first, null, entered, 0f);
				return;
			}
			int gen = m_Generation;
			State state = L.State;
			float prev = L.Fresh ? -1e-6f : L.Time;
			L.Fresh = false;
			L.Time += dt / Math.Max(state.Length, 1e-4f);
			foreach (State.Event e in state.Events.ToArray())
			{
				if (!Crossed(e.Time, prev, L.Time, state.Loop)) continue;
				Engine.SendMessage(gameObject, e.Method, e.Argument);
				if (gen != m_Generation || L.State != state) return;
			}
			Transition t = FindTransition(L, prev);
			if (t != null)
			{
				List<StateMachine> exited = new List<StateMachine>(), entered = new List<StateMachine>();
				State to = Follow(t, exited, entered);
				if (to != null) Switch(li, L, to, exited, entered, 0f);
				return;
			}
			AnimatorStateInfo info = default(AnimatorStateInfo);
			foreach (StateMachineBehaviour b in Behaviours(state))
			{
				try { b.OnStateUpdate(this, info, li); }
				catch (Exception ex) { Engine.Report(ex); }
				if (gen != m_Generation) return;
			}
		}

		// The current state's first transition that is ready.
		Transition FindTransition(Layer L, float prev)
		{
			foreach (Transition t in L.State.Transitions)
				if (Ready(t, prev, L.Time)) return t;
			return null;
		}

		// Exit time below 1 is met once per loop as the state's time passes it; from 1 up, once reached.
		// A transition with neither exit time nor conditions never fires (as Unity ignores it).
		bool Ready(Transition t, float prev, float now)
		{
			if (t.HasExitTime)
			{
				if (t.ExitTime >= 1f ? now < t.ExitTime : !Crossed(t.ExitTime, prev, now, true)) return false;
			}
			else if (t.Conditions.Count == 0) return false;
			return Holds(t);
		}

		bool Holds(Transition t)
		{
			foreach (Transition.Condition c in t.Conditions)
			{
				Param p;
				if (!m_Params.TryGetValue(c.Parameter, out p)) return false;
				bool ok = c.Mode == Transition.Mode.If ? p.Bool : !p.Bool;
				if (!ok) return false;
			}
			return true;
		}

		// Takes a transition: consumes its triggers and follows it to a state, listing the machines left through
		// their Exit and entered through their Entry.
		State Follow(Transition t, List<StateMachine> exited, List<StateMachine> entered)
		{
			foreach (Transition.Condition c in t.Conditions)
			{
				Param p;
				if (m_Params.TryGetValue(c.Parameter, out p) && p.Type == AnimatorControllerParameterType.Trigger) p.Bool = false;
			}
			if (!t.IsExit) return t.Destination is StateMachine ? EnterMachine((StateMachine)t.Destination, entered, true) : (State)t.Destination;
			StateMachine m = t.Source.Parent;
			if (m == null) return null;
			exited.Add(m);
			if (m.Parent == null) return EnterMachine(m, entered, true);
			foreach (Transition u in m.Transitions)
				if (Holds(u)) return Follow(u, exited, entered);
			return EnterMachine(m.Parent, entered, false);
		}

		// A machine's Entry: its first entry transition that holds, else its default.
		State EnterMachine(StateMachine m, List<StateMachine> entered, bool announce)
		{
			if (announce) entered.Add(m);
			foreach (Transition t in m.EntryTransitions)
				if (Holds(t)) return Follow(t, null, entered);
			Node d = m.Default;
			return d is StateMachine ? EnterMachine((StateMachine)d, entered, true) : (State)d;
		}

		// OnStateExit (old state's and its machines' behaviours), OnStateMachineExit, OnStateMachineEnter,
		// then OnStateEnter (new state's and its machines' behaviours). Stops if a callback rebinds the Animator.
		void Switch(int li, Layer L, State to, List<StateMachine> exited, List<StateMachine> entered, float time)
		{
			int gen = m_Generation;
			if (L.State != null)
			{
				AnimatorStateInfo old = default(AnimatorStateInfo);
				foreach (StateMachineBehaviour b in Behaviours(L.State))
					if (!Call(gen, () => b.OnStateExit(this, old, li))) return;
			}
			if (exited != null)
				foreach (StateMachine m in exited)
					foreach (StateMachineBehaviour b in Copies(m))
						if (!Call(gen, () => b.OnStateMachineExit(this, StringToHash(m.FullPath)))) return;
			if (entered != null)
				foreach (StateMachine m in entered)
					foreach (StateMachineBehaviour b in Copies(m))
						if (!Call(gen, () => b.OnStateMachineEnter(this, StringToHash(m.FullPath)))) return;
			L.State = to;
			L.Time = time;
			L.Fresh = true;
			AnimatorStateInfo info = default(AnimatorStateInfo);
			foreach (StateMachineBehaviour b in Behaviours(to))
				if (!Call(gen, () => b.OnStateEnter(this, info, li))) return;
		}

		bool Call(int gen, Action callback)
		{
			try { callback(); }
			catch (Exception e) { Engine.Report(e); }
			return gen == m_Generation;
		}

		List<StateMachineBehaviour> Copies(Node n)
		{
			List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
			StateMachineBehaviour c;
			foreach (StateMachineBehaviour b in n.Behaviours)
				if (m_Copies.TryGetValue(b, out c)) list.Add(c);
			return list;
		}

		// A state's own behaviours, then those of its enclosing machines, innermost first.
		List<StateMachineBehaviour> Behaviours(State s)
		{
			List<StateMachineBehaviour> list = Copies(s);
			for (StateMachine m = s.Parent; m != null; m = m.Parent) list.AddRange(Copies(m));
			return list;
		}

		// Whether t (+ a whole number of loops when looping) lies in (prev, now].
		static bool Crossed(float t, float prev, float now, bool loop)
		{
			if (!loop || t >= 1f) return prev < t && t <= now;
			return now >= t && Math.Floor(now - t) > Math.Floor(prev - t);
		}
	}
}
