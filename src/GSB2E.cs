/*
 * Endless-mode game state that, when activated, shows screen effect 10004 and starts SwitchBattle.
 * After 1.4 seconds, SwitchBattle clears roles, exits the battle scene, releases the environment
 * and calls PopSwitchGS.
 */
using UnityEngine;
using System.Collections;

public class GSB2E : GameState
{
    public GSB2E()
    {
        mGameMode = EGameMode.EndlessGame;
        mGameState = EGameState.GSB2E;
    }
    public override void SwitchGS()
    {
        base.SwitchGS();
    }
    protected override void OnActivity()
    {
        base.OnActivity();

        ScreenEffectManager.Instance.CreateScreenEffect(10004);
        GameInterface.Instance.DoCoroutine(SwitchBattle);
    }
    protected override void OnDeactivity()
    {
        base.OnDeactivity();
    }

    /// <summary>
    /// The wait lets the screen effect play before the roles and scene are torn down.
    /// </summary>
    IEnumerator SwitchBattle(ParamTable pt)
    {
        yield return new WaitForSeconds(1.4f);
        RoleService.Instance.ClearRole();
        CreateBattleSpaceManager.Instance.ExitGameScene();
        EnvironmentManager.Instance.ReleaseEnvironment();
        GameStateManager.Instance.PopSwitchGS();

    }
}
