/*
 * Runs one action (prop on, off or spawn, audio, or a ChavController call) once the watched clip
 * passes a set fraction of its cycle. Anim supplies the animation, clip and audio source through
 * Initialise, and clears the fired flag through Reset before each fresh play. As a result, Update
 * fires each event at most once per play.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour
{
    public Enums.enAnimEventType eventType;
    /// <summary>
    /// Fraction of one clip cycle, from 0 to 1, at which the event fires.
    /// </summary>
    public float eventTime = 0.5f;
    public PropController propController;
    public AudioClip audioClip;
    private AudioSource _audioSource;

    private Animation _animController;
    private AnimationClip _animClip;
    private bool _fired;

    private ChavController _chavController;


    void Start()
    {
        _chavController = (ChavController) GameObject.Find("ChavController").GetComponent(typeof(ChavController));
    }


    void Update()
    {
        // is the anim playing?
        if (_animController.IsPlaying(_animClip.name))
        {
                     
            // get the normalized animation time
            float time = _animController[_animClip.name].normalizedTime;

            // shrink that down to 0-1
            time -= (int) time;

            // With eventTime 0.5, a normalizedTime of 2.3 cuts to 0.3 and waits; _fired stays set
            // across later loops until Reset, so one play fires once.
            if (time >= eventTime && !_fired)
            {
                _fired = true;

                switch (eventType)
                {
                    case Enums.enAnimEventType.PropON:
                        propController.Enable();
                        break;

                    case Enums.enAnimEventType.PropOFF:
                        propController.Disable();
                        break;

                    case Enums.enAnimEventType.PropInstance:
                        propController.Spawn();
                        break;

                    case Enums.enAnimEventType.PlayAudio:
                        _audioSource.clip = audioClip;
                        _audioSource.Play();
                        break;
                    case Enums.enAnimEventType.KillChav:
                        _chavController.killChav();
                        break;
                    case Enums.enAnimEventType.MugPed:
                        _chavController.mugPed();
                        break;
                }
            }
        }
    }


    public void Initialise(Animation animation, AnimationClip clip, AudioSource audio)
    {
        _animController = animation;
        _animClip = clip;
        _audioSource = audio;
    }


    public void Reset()
    {
        _fired = false;
    }

}
