/*
 * Runs the intro. Awake links the swing and front animators' helpers back to this handler. Start,
 * when the start animation is not to play, restores the time scale and shows the front animator on
 * the restart controller. Each frame, the swing's start flag follows the HUD intro state, and a
 * cinematic camera switches to tracking once it reaches x ≥ 0.
 */
using UnityEngine;
using zenvaTecUtils;

public class Intro_Run_Handler : MonoBehaviour
{
    public Animator swing;
    public Animator frontAnim;
    public Animator profileAnim;
    public RuntimeAnimatorController restartController;
    // Use this for initialization
    void Awake ()
    {
        swing.GetComponent<Intro_Anim_Handler>().parentHandler = this;
        frontAnim.GetComponent<Intro_Anim_Handler>().parentHandler = this;
    }

    void Start()
    {
        if (!GameManager.Instance.StartAnimPlay)
        {
            Time.timeScale = 1;
            frontAnim.runtimeAnimatorController = restartController;
            frontAnim.enabled = true;
            frontAnim.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        swing.SetBool("start", HUDManager.Instance.GetState() == HUDManager.HUDState.Intro);
        if(CameraSystem.Instance.transform.position.x >= 0 && CameraSystem.Instance.GetState() == CameraSystem.CameraMode.Cinematic)
        {
            CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Track);
        }
    }

    void Disable(Animator _anim)
    {
        _anim.GetComponent<Intro_Anim_Handler>().graphic.SetActive(false);
    }

    void Enable(Animator _anim)
    {
        // Only an enabled animator is told to advance; a disabled one just has its graphic shown.
        if(_anim.enabled)
            _anim.SetTrigger("next");
        _anim.GetComponent<Intro_Anim_Handler>().graphic.SetActive(true);
    }

    public void Activate3_4()
    {
        Disable(swing);
        Enable(frontAnim);
    }

    public void ActivateProfile()
    {
    }
}
