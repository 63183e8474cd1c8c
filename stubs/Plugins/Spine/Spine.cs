// Stand-in for the Spine runtime (spine-csharp, namespace Spine): animation state; no skeleton is drawn and no events fire.
namespace Spine
{
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class EventData
    {
        public string Name { get; }
    }

    public class Event
    {
        public EventData Data { get; }
    }

    public class TrackEntry
    {
    }

    // Nothing is animated: setting an animation only hands back its track entry.
    public class AnimationState
    {
        public event TrackEntryEventDelegate Event;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry();
        }

        public void ClearTrack(int trackIndex)
        {
        }

        public void Update(float delta)
        {
        }
    }
}
