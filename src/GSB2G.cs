/*
 * Normal-mode counterpart of the endless teardown state, with no screen effect. On activation it
 * waits 1.4 seconds, then clears roles, exits the battle scene, releases the environment and calls
 * PopSwitchGS.
 */
using UnityEngine;
using System.Collections;

public class GSB2G : GameState
{
    public GSB2G()
    {
        mGameMode = EGameMode.NormalGame;
        mGameState = EGameState.GSB2G;
    }
    public override void SwitchGS()
    {
        base.SwitchGS();
    }
    protected override void OnActivity()
    {
        base.OnActivity();

        GameInterface.Instance.DoCoroutine(SwitchBattle);
    }
    protected override void OnDeactivity()
    {
        base.OnDeactivity();
    }




    IEnumerator SwitchBattle(ParamTable pt)
    {
        yield return new WaitForSeconds(1.4f);
        RoleService.Instance.ClearRole();
        CreateBattleSpaceManager.Instance.ExitGameScene();
        EnvironmentManager.Instance.ReleaseEnvironment();
        GameStateManager.Instance.PopSwitchGS();

    }
}
