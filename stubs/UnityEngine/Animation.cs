// Stand-in for the Unity engine (UnityEngine): animation. Animator and Animation play the state (or clip) asked for as
// a clip of a fixed length in game time (scaled by timeScale and the speed); entering and leaving an Animator state
// calls the OnStateEnter/OnStateExit of the StateMachineBehaviours attached to it; a clip's events are sent with
// SendMessage to the object that carries the Animator or Animation at their times; a looping clip plays again, an
// Animator's other clips go on to their next state. The clips are the models' content: the Player's table gives them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    // One state's clip: its length in seconds, whether it loops or else the state it goes on to, the behaviours
    // attached to it (class names) and its events ("Method" or "Method:argument" at a time).
    public class Clip
    {
        public float Length = 1f;
        public bool Loop;
        public string Next;
        public string[] Behaviours = new string[0];
        public Dictionary<float, string> Events = new Dictionary<float, string>();

        // Every model's clips by state name ("Model/state" for a model that differs), set by the Player.
        public static readonly Dictionary<string, Clip> Table = new Dictionary<string, Clip>();

        internal static Clip Of(GameObject owner, string state)
        {
            Clip clip;
            string model = owner.name.Replace("(Clone)", "");
            if (Table.TryGetValue(model + "/" + state, out clip) || Table.TryGetValue(state, out clip))
                return clip;
            return new Clip { Loop = true };
        }

        // Sends the events whose times fall in (from, to].
        internal void Send(GameObject owner, float from, float to)
        {
            foreach (KeyValuePair<float, string> e in Events.OrderBy(e => e.Key).ToArray())
            {
                if (e.Key <= from || e.Key > to || owner.destroyed)
                    continue;
                string[] call = e.Value.Split(':');
                if (call.Length == 1)
                    owner.SendMessage(call[0]);
                else
                {
                    int i;
                    owner.SendMessage(call[0], int.TryParse(call[1], out i) ? i : (object)call[1]);
                }
            }
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class ScriptableObject : Object
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class Animator : Behaviour
    {
        Dictionary<string, StateMachineBehaviour[]> behaviours;
        float time;

        // The state playing.
        public string State { get; private set; } = "";
        public float speed { get; set; } = 1f;

        // The controller's behaviours, one set per Animator, made when first asked for.
        StateMachineBehaviour[] On(string state)
        {
            if (behaviours == null)
                behaviours = Clip.Table.Keys.Select(k => k.Substring(k.IndexOf('/') + 1)).Distinct()
                    .ToDictionary(s => s, s => Clip.Of(gameObject, s).Behaviours.Select(b => (StateMachineBehaviour)Activator.CreateInstance(Engine.FindBehaviour(b))).ToArray());
            StateMachineBehaviour[] found;
            return behaviours.TryGetValue(state, out found) ? found : new StateMachineBehaviour[0];
        }

        void Enter(string stateName)
        {
            string old = State;
            State = stateName;
            time = 0f;
            foreach (StateMachineBehaviour b in On(old))
                b.OnStateExit(this, new AnimatorStateInfo(), 0);
            if (State == stateName)
                foreach (StateMachineBehaviour b in On(stateName))
                    b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        public void Play(string stateName)
        {
            if (State != stateName)
                Enter(stateName);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName);
        }

        public void CrossFadeInFixedTime(string stateName, float transitionDuration)
        {
            Play(stateName);
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            On("");
            return behaviours.Values.SelectMany(b => b).OfType<T>().ToArray();
        }

        internal void Tick(float delta)
        {
            if (State == "")
                return;
            Clip clip = Clip.Of(gameObject, State);
            float from = time;
            time += delta * speed;
            clip.Send(gameObject, from, Math.Min(time, clip.Length));
            if (time < clip.Length || destroyed)
                return;
            if (clip.Loop)
                time -= clip.Length;
            else if (clip.Next != null)
                Enter(clip.Next);
            else
                time = clip.Length;
        }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        float time;
        bool playing;

        public string State { get; private set; } = "";

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }

        // A clip already playing goes on without rewinding, as Unity's does.
        public bool Play(string animationName)
        {
            if (playing && State == animationName)
                return true;
            State = animationName;
            time = 0f;
            playing = true;
            return true;
        }

        public void CrossFade(string animationName)
        {
            Play(animationName);
        }

        public void CrossFade(string animationName, float fadeLength)
        {
            Play(animationName);
        }

        public bool IsPlaying(string animationName)
        {
            return playing && State == animationName;
        }

        internal void Tick(float delta)
        {
            if (!playing)
                return;
            Clip clip = Clip.Of(gameObject, State);
            float from = time;
            time += delta * this[State].speed;
            clip.Send(gameObject, from, Math.Min(time, clip.Length));
            if (time < clip.Length)
                return;
            if (clip.Loop)
                time -= clip.Length;
            else
                playing = false;
        }
    }
}
