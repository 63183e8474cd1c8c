// Stand-in for the Spine runtime (spine-csharp, namespace Spine): animation state with tracks; no skeleton is drawn and no events fire.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; private set; }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public string AnimationName;
        public bool Loop;
    }

    public class AnimationState
    {
        public event TrackEntryEventDelegate Event;
        public event TrackEntryDelegate Complete;

        Dictionary<int, TrackEntry> m_tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.TrackIndex = trackIndex;
            entry.AnimationName = animationName;
            entry.Loop = loop;
            m_tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            m_tracks.Remove(trackIndex);
        }

        public void Update(float delta)
        {
        }
    }
}
