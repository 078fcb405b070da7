// The game's mode of a game state.
public enum EGameMode
{
	NormalGame,
	EndlessGame,
}
