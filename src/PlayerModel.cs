/*
 * Drives the player's casting and retrieving animations by setting named bool parameters on its
 * animators, and pairs each change with a matching call on the serialized BassLure. Callers step
 * it through a cast: StateCastHold sets the cast flag and starts the lure hold,
 * AnimatorReceiveCastHoldEnd moves to the throw and tells the parent Player, StateCastLoop enters
 * the loop, and StateWait clears every flag and resets the lure. The retrieve methods set a stand
 * or retrieve flag and at most one direction flag. The animator array has room for two, but only
 * index 1 is filled, in Start, and each loop does its work from index 1.
 */
using UnityEngine;
using System.Collections;

public class PlayerModel : MonoBehaviour
{
    /// <summary>
    /// Sets the length of m_Animator. The loops run i from 0 up to this value but skip 0, so with 2
    /// only index 1 is touched.
    /// </summary>
    public const int PlayerAnimator = 2;

    [SerializeField]
    private LureInfo.RodType _RodType;

    [SerializeField]
    private BassLure _BassLure;

    private Player mPlayer;

    private Animator[] m_Animator = new Animator[PlayerAnimator];

    private bool mAnimationReel;

    [SerializeField]
    private int _CastLoop = 3;

    /// <summary>
    /// Reset to 0 in StateCastLoop and raised by one on each front-to-back swap in
    /// AnimationCastingChage.
    /// </summary>
    private int mCastLoopCount = 0;

    // Use this for initialization
    void Start()
    {

        // The Player is taken from the direct parent transform; if the model sits at the root,
        // transform.parent is null and this line throws before the error log is reached.
        if (mPlayer == null)
        {
            mPlayer = transform.parent.GetComponent<Player>();
            if (mPlayer == null)
            {
                Debug.LogError(gameObject.name + ": Parent is not found");
            }
        }

        // Fills only slot 1; slot 0 stays null, which is why every loop skips it.
        m_Animator[1] = GetComponent<Animator>();

        // A missing lure only logs here; later state calls that use _BassLure would then throw.
        if(_BassLure == null)
        {
            Debug.LogError(gameObject.name + ": BassLure is not found");
        }

    }

    /// <summary>
    /// Sets every cast and retrieve bool to false so the animator's transitions lead back toward
    /// waiting. With isForcePlay true it also jumps straight to the "Wait" state instead of waiting
    /// for transitions. In both cases the lure is reset. It must run after Start, since it uses
    /// m_Animator[1] without a null check.
    /// </summary>
    public void StateWait(bool isForcePlay)
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("IsCast", false);
            m_Animator[i].SetBool("IsCastLoop", false);
            m_Animator[i].SetBool("IsCastFront", false);
            m_Animator[i].SetBool("IsCastBack", false);
            m_Animator[i].SetBool("IsCastThrow", false);
            m_Animator[i].SetBool("IsRitriave", false);
            m_Animator[i].SetBool("IsStandRitriave", false);
            m_Animator[i].SetBool("FlgRitriaveF", false);
            m_Animator[i].SetBool("FlgRitriaveL", false);
            m_Animator[i].SetBool("FlgRitriaveR", false);
            m_Animator[i].SetBool("FlgRitriaveFU", false);
            m_Animator[i].SetBool("FlgRitriaveLU", false);
            m_Animator[i].SetBool("FlgRitriaveRU", false);

            if(isForcePlay)
            {
                m_Animator[i].Play("Wait");
            }
        }

        _BassLure.Reset();
    }

    /// <summary>
    /// Plays the named state directly on each filled animator. Unlike the other methods, it checks
    /// the animator through Unity's bool conversion, so it does not throw if called before Start.
    /// </summary>
    public void startAnimation(string animation)
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            if (m_Animator[i])
            {
                m_Animator[i].Play(animation);
            }
        }
    }

    //うき上がってる状態になる
    public void StateCastLoop()
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            // Turns the loop on and both swing flags off, so the swing pattern restarts from
            // neither side.
            m_Animator[i].SetBool("IsCastLoop", true);

            m_Animator[i].SetBool("IsCastFront", false);
            m_Animator[i].SetBool("IsCastBack", false);
        }

        mCastLoopCount = 0;

        _BassLure.StartCastLoop();
    }

    //前後のルアーの動きの調整
    private IEnumerator AnimationCastingChage()
    {
        // Waits one second (the same in both branches), then flips the front and back flags for
        // each animator; a front-to-back flip counts as one loop. With only index 1 in use, one
        // run does one wait and one flip. As an iterator it does nothing unless started with
        // StartCoroutine.
        float timer = 0.0f;

        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }


            bool isFront = m_Animator[i].GetBool("IsCastFront");



            if (isFront) {
                
                timer = 1.0f;

            }
            else {

                timer = 1.0f;
            }
            

            yield return new WaitForSeconds(timer);

            if (isFront) {


                m_Animator[i].SetBool("IsCastFront", false);
                m_Animator[i].SetBool("IsCastBack", true);

                mCastLoopCount++;
            }
            else {

                m_Animator[i].SetBool("IsCastFront", true);
                m_Animator[i].SetBool("IsCastBack", false);
            }
        }
    }

    ////グリップを持っている状態になる
    public void StateCastHold()
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            // Sets only IsCast. Flags set earlier stay as they are until StateWait clears them.
            m_Animator[i].SetBool("IsCast", true);

        }

        _BassLure.StartCastHold();
    }

    //キャストの投げ状態になる
    public void StateCastThrow()
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("IsCastThrow", true);
        }

        _BassLure.StartCastThrow();
    }

    //キャスト後の投げ状態でルアーへ力を加える
    public void AnimatorReceiveLureMove()
    {
        // Passes the animation's cue straight through to the lure's first force call.
        _BassLure.FirstAddFource();
    }

    //アニメーション終了で呼ばれる、キャストホールド
    public void AnimatorReceiveCastHoldEnd()
    {
        // The animators and lure switch to the throw first, then the parent Player is told.
        // mPlayer must have been found in Start, or the second call throws.
        StateCastThrow();

        //投げきった状態になる
        mPlayer.StartCastThrow();

    }

    //投げ終わって着水で呼ばれる
    public void AnimatorReceiveCastThrowEnd()
    {
    }



    public LureInfo.RodType RodType
    {
        get { return _RodType; }
    }

    public BassLure Lure
    {
        get { return _BassLure; }
    }

    public bool AnimationReel
    {
        set { mAnimationReel = value; }
    }


    public void StateWaitRitriave()
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("IsStandRitriave", true);
        }
    }

    /// <summary>
    /// Clears all six direction flags before setting one, so at most one is true. The speed goes
    /// back to 1 in case an earlier SetMotionSpeed changed it. A direction not listed in the switch
    /// leaves all six off. RitriaveDirection below does the same steps.
    /// </summary>
    public void WaitRitriaveDirection(Player.Direction direction)
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("FlgRitriaveF", false);
            m_Animator[i].SetBool("FlgRitriaveL", false);
            m_Animator[i].SetBool("FlgRitriaveR", false);
            m_Animator[i].SetBool("FlgRitriaveFU", false);
            m_Animator[i].SetBool("FlgRitriaveLU", false);
            m_Animator[i].SetBool("FlgRitriaveRU", false);
        }

        SetMotionSpeed(1);
        // StopCoroutine with a string stops only coroutines that were started with a string, so
        // this pair restarts the 0.8-second wait from zero on each call.
        StopCoroutine("AnimationChangeWait");
        StartCoroutine("AnimationChangeWait");

        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            switch (direction)
            {
                case Player.Direction.Front:
                    m_Animator[i].SetBool("FlgRitriaveF", true);
                    break;
                case Player.Direction.Left:
                    m_Animator[i].SetBool("FlgRitriaveL", true);
                    break;
                case Player.Direction.Right:
                    m_Animator[i].SetBool("FlgRitriaveR", true);
                    break;
                case Player.Direction.FrontUp:
                    m_Animator[i].SetBool("FlgRitriaveFU", true);
                    break;
                case Player.Direction.LeftUp:
                    m_Animator[i].SetBool("FlgRitriaveLU", true);
                    break;
                case Player.Direction.RightUp:
                    m_Animator[i].SetBool("FlgRitriaveRU", true);
                    break;
                default:
                    break;
            }
        }
    }

    public void StateRitriave()
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("IsRitriave", true);
        }
    }

    /// <summary>
    /// Touches only the direction flags; IsRitriave and IsStandRitriave keep whatever values were
    /// set before.
    /// </summary>
    public void RitriaveDirection(Player.Direction direction)
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("FlgRitriaveF", false);
            m_Animator[i].SetBool("FlgRitriaveL", false);
            m_Animator[i].SetBool("FlgRitriaveR", false);
            m_Animator[i].SetBool("FlgRitriaveFU", false);
            m_Animator[i].SetBool("FlgRitriaveLU", false);
            m_Animator[i].SetBool("FlgRitriaveRU", false);
        }

        SetMotionSpeed(1);
        StopCoroutine("AnimationChangeWait");
        StartCoroutine("AnimationChangeWait");

        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            switch (direction)
            {
                case Player.Direction.Front:
                    m_Animator[i].SetBool("FlgRitriaveF", true);
                    break;
                case Player.Direction.Left:
                    m_Animator[i].SetBool("FlgRitriaveL", true);
                    break;
                case Player.Direction.Right:
                    m_Animator[i].SetBool("FlgRitriaveR", true);
                    break;
                case Player.Direction.FrontUp:
                    m_Animator[i].SetBool("FlgRitriaveFU", true);
                    break;
                case Player.Direction.LeftUp:
                    m_Animator[i].SetBool("FlgRitriaveLU", true);
                    break;
                case Player.Direction.RightUp:
                    m_Animator[i].SetBool("FlgRitriaveRU", true);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Animator.speed scales playback: 1 is normal, 0.5 is half speed and 0 freezes the pose.
    /// </summary>
    public void SetMotionSpeed(float speed)
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].speed = speed;
        }
    }

    /// <summary>
    /// Ends 0.8 seconds after it starts and sets nothing; callers restart it by name.
    /// </summary>
    private IEnumerator AnimationChangeWait()
    {
        yield return new WaitForSeconds(0.8f);
    
    }

    /// <summary>
    /// Turns off only four flags: cast, throw, stand retrieve and the front direction. Every other
    /// flag keeps its value.
    /// </summary>
    public void testMotion()
    {
        for (int i = 0; i < PlayerAnimator; i++)
        {
            if (i == 0)
            {
                continue;
            }

            m_Animator[i].SetBool("IsCast", false);
            m_Animator[i].SetBool("IsCastThrow", false);
            m_Animator[i].SetBool("IsStandRitriave", false);
            m_Animator[i].SetBool("FlgRitriaveF", false);
        }
    }
}
