// Stand-in for the Unity engine: records the triggers it is set; a trigger's clip, where the host gives one, plays for
// its length and then sends its animation event to the object's scripts or leaves the object (in)active.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public List<(string trigger, float length, string message, bool? active)> clips = new List<(string, float, string, bool?)>();
        public List<string> triggers = new List<string>();
        (string trigger, float length, string message, bool? active) playing;
        float playedFor;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            // A trigger with no clip of its own leaves the playing clip alone.
            if (!clips.Exists(c => c.trigger == name)) return;
            playing = clips.Find(c => c.trigger == name);
            playedFor = 0;
        }

        void Update()
        {
            if (playing.trigger == null || (playedFor += Time.deltaTime) < playing.length) return;
            var clip = playing;
            playing = default;
            if (clip.message != null)
                foreach (var script in gameObject.components.FindAll(c => c is MonoBehaviour)) Host.Send(script, clip.message);
            if (clip.active.HasValue) gameObject.SetActive(clip.active.Value);
        }
    }
}
