// The game's game state ids.
public enum EGameState
{
	GSGame,
	GSB2E,
	GSB2G,
}
