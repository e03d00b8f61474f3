// Stand-in for Unity's AnimatorController assets (editor-made in Unity): controllers, state machines, states and
// transitions that scenes build in code, e.g.
//   var ctrl = new AnimatorController("George");
//   var idle = ctrl.Root.AddState("Idle");               // the first state added is the default
//   var air = ctrl.Root.AddStateMachine("InAir");
//   air.AddBehaviour<InAirBehavior>();
//   idle.AddTransition(air).When("jump", true);
//   air.AddState("Fly", 0.5f).AddExitTransition().When("landed", true);
//   air.AddTransition(idle);                              // taken when InAir reaches its Exit
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType { Float = 1, Bool = 4, Trigger = 9 }
}

namespace UnityEngine.StandIn
{
	public class AnimatorController : RuntimeAnimatorController
	{
		public sealed class Parameter
		{
			public string Name;
			public AnimatorControllerParameterType Type;
			public float Float;
			public bool Bool;
		}

		public readonly List<Parameter> Parameters = new List<Parameter>();
		public readonly List<StateMachine> Layers = new List<StateMachine>();

		public AnimatorController(string name = "AnimatorController")
		{
			this.name = name;
			AddLayer("Base Layer");
		}

		// Root state machine of layer 0.
		public StateMachine Root { get { return Layers[0]; } }

		public StateMachine AddLayer(string name)
		{
			StateMachine root = new StateMachine(name, null) { m_Controller = this };
			Layers.Add(root);
			return root;
		}

		// Declares (or redeclares) a parameter; defaultValue is a bool, float or int (null = false/0).
		public AnimatorController AddParameter(string name, AnimatorControllerParameterType type, object defaultValue = null)
		{
			Parameter p = Parameters.Find(x => x.Name == name);
			if (p == null) Parameters.Add(p = new Parameter { Name = name });
			p.Type = type;
			p.Float = defaultValue == null ? 0f : Convert.ToSingle(defaultValue);
			p.Bool = defaultValue != null && Convert.ToBoolean(defaultValue);
			return this;
		}

		internal void Declare(string name, AnimatorControllerParameterType type)
		{
			if (!Parameters.Exists(x => x.Name == name)) AddParameter(name, type);
		}

		internal override AnimatorController Resolve() { return this; }
	}

	// A state or a state machine: has a name, behaviours (templates copied into each Animator) and
	// outgoing transitions (a state machine's are taken when it reaches its Exit).
	public abstract class Node
	{
		public readonly string Name;
		public readonly StateMachine Parent;
		public readonly List<StateMachineBehaviour> Behaviours = new List<StateMachineBehaviour>();
		public readonly List<Transition> Transitions = new List<Transition>();

		protected Node(string name, StateMachine parent)
		{
			Name = name;
			Parent = parent;
		}

		public string FullPath { get { return Parent == null ? Name : Parent.FullPath + "." + Name; } }

		internal AnimatorController Controller
		{
			get { return Parent != null ? Parent.Controller : ((StateMachine)this).m_Controller; }
		}

		public T AddBehaviour<T>() where T : StateMachineBehaviour
		{
			T b = ScriptableObject.CreateInstance<T>();
			b.name = typeof(T).Name;
			Behaviours.Add(b);
			return b;
		}

		// To a state, or to a state machine (entered through its Entry: entry transitions, else its default).
		public Transition AddTransition(Node destination, float? exitTime = null)
		{
			return Add(Transitions, new Transition(this, destination, false, exitTime));
		}

		// To the Exit of the enclosing state machine (for a state machine node: of its parent).
		public Transition AddExitTransition(float? exitTime = null)
		{
			return Add(Transitions, new Transition(this, null, true, exitTime));
		}

		internal static Transition Add(List<Transition> list, Transition t)
		{
			list.Add(t);
			return t;
		}
	}

	public class State : Node
	{
		public struct Event
		{
			public float Time;
			public string Method;
			public object Argument;
		}

		public float Length;
		public bool Loop;
		public readonly List<Event> Events = new List<Event>();

		internal State(string name, StateMachine parent, float length, bool loop) : base(name, parent)
		{
			Length = length;
			Loop = loop;
		}

		// An animation event: at this normalized time the method is called on every MonoBehaviour of the
		// Animator's GameObject that has it.
		public State AddEvent(float normalizedTime, string method, object argument = null)
		{
			Events.Add(new Event { Time = normalizedTime, Method = method, Argument = argument });
			return this;
		}
	}

	public class StateMachine : Node
	{
		internal AnimatorController m_Controller;
		public readonly List<State> States = new List<State>();
		public readonly List<StateMachine> StateMachines = new List<StateMachine>();
		public readonly List<Transition> EntryTransitions = new List<Transition>();
		// Where the Entry leads when no entry transition holds: the first state added unless set.
		public Node DefaultState;

		internal StateMachine(string name, StateMachine parent) : base(name, parent) { }

		public State AddState(string name, float length = 1f, bool loop = true)
		{
			State s = new State(name, this, length, loop);
			States.Add(s);
			if (DefaultState == null) DefaultState = s;
			return s;
		}

		public StateMachine AddStateMachine(string name)
		{
			StateMachine m = new StateMachine(name, this);
			StateMachines.Add(m);
			return m;
		}

		public Transition AddEntryTransition(Node destination)
		{
			return Add(EntryTransitions, new Transition(this, destination, false, null));
		}

		internal Node Default
		{
			get { return DefaultState ?? (States.Count > 0 ? States[0] : StateMachines.Count > 0 ? StateMachines[0] : null); }
		}
	}

	public class Transition
	{
		internal enum Mode { If, IfNot }

		internal struct Condition
		{
			public string Parameter;
			public Mode Mode;
		}

		public readonly Node Source;
		public readonly Node Destination;
		public readonly bool IsExit;
		public bool HasExitTime;
		public float ExitTime;
		internal readonly List<Condition> Conditions = new List<Condition>();

		internal Transition(Node source, Node destination, bool isExit, float? exitTime)
		{
			Source = source;
			Destination = destination;
			IsExit = isExit;
			HasExitTime = exitTime.HasValue;
			ExitTime = exitTime ?? 0f;
		}

		public Transition When(string parameter, bool value) { return Add(parameter, AnimatorControllerParameterType.Bool, value ? Mode.If : Mode.IfNot); }
		public Transition WhenTrigger(string parameter) { return Add(parameter, AnimatorControllerParameterType.Trigger, Mode.If); }

		// Conditions declare the parameters they name (as bool or trigger) unless declared already.
		Transition Add(string parameter, AnimatorControllerParameterType type, Mode mode)
		{
			AnimatorController c = Source.Controller;
			if (c != null) c.Declare(parameter, type);
			Conditions.Add(new Condition { Parameter = parameter, Mode = mode });
			return this;
		}
	}
}
