using UnityEngine;

public class FriendPowerAchieve : StateMachineBehaviour {
  
    public Friend_Platform_Property.Buddy Who;

    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        switch (Who)
        {
            case Friend_Platform_Property.Buddy.Ape:
                AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Ape);
                break;
            case Friend_Platform_Property.Buddy.Shep:
                AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Shep);
                break;
            case Friend_Platform_Property.Buddy.Tookie:
                AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Tookie);
                break;
            case Friend_Platform_Property.Buddy.Magnolia:
                AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Magnolia);
                break;
        }
        
    }

    //OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Who == Friend_Platform_Property.Buddy.Tookie)
        {
            PowerUpManager.Instance.RemoveTempPower("Tookie");
            Destroy(GameManager.Instance._playerState.GetComponent<Tookie>().tookie);
            GameManager.Instance._playerState.GetComponent<Tookie>().friendInstantiated = false;
        }
    }
}
