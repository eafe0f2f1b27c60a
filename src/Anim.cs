/*
 * Registers a clip on the animation component of a scene object found by name, then plays or stops
 * it by cross-fading or blending. Any AnimEvent components on the same object track its playback.
 * Start copies the wrap mode, layer and speed onto the clip's state and passes each AnimEvent the
 * animation, clip and audio source, so Play must come after Start.
 */
using UnityEngine;

public class Anim : MonoBehaviour
{
    public enum enAnimMode
    {
        CrossFade,
        Blend
    };
    public enAnimMode animMode;

	public HeadController.enHeadControllerMode headMode;
    public string description;
    public string descriptionUser;
    public bool isAction;
    public bool reTrigger;

    public AnimationClip clip;
    private GameObject _chav;

    public WrapMode wrapMode = WrapMode.Once;
    public int layer = 2;
    public float speed = 1.0f;
    public float crossFadeTime = 1.0f;
    public float blendWeight = 0.75f;

    void Start()
    {
        _chav = GameObject.Find("chav_mixamo");
        clip.wrapMode = wrapMode;
        _chav.animation.AddClip(clip, clip.name);
        _chav.animation[clip.name].layer = layer;
        _chav.animation[clip.name].speed = speed;

        // initialise the anim events, if any
        Component[] animEvents = transform.GetComponents(typeof(AnimEvent));
        foreach (AnimEvent animEvent in animEvents)
        {
            animEvent.Initialise(_chav.animation, clip, _chav.audio);
        }
    }

    void Update()
    {
    }

    public void Play()
    {
        // Stopping first when reTrigger is set makes the check below see the clip as stopped, so
        // the events reset and can fire again; without reTrigger a clip that is already playing
        // keeps its fired events.
        if (IsPlaying() && reTrigger)
        {
            _chav.animation.Stop(clip.name);
        }

        if (!IsPlaying())
        {
            // reset all the anim events
            Component[] animEvents = transform.GetComponents(typeof(AnimEvent));
            foreach (AnimEvent animEvent in animEvents)
            {
                animEvent.Reset();
            }
        }

        if (animMode == enAnimMode.CrossFade)
        {
            _chav.animation.CrossFade(clip.name, crossFadeTime);
        }

        if (animMode == enAnimMode.Blend)
        {
            _chav.animation.Blend(clip.name, blendWeight);
        }
    }

    public void Stop()
    {
        if (IsPlaying())
            _chav.animation.Stop(clip.name);
    }

    public bool IsPlaying()
    {
        return _chav.animation.IsPlaying(clip.name);
    }

}
