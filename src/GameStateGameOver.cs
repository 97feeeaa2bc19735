using ByTheTale.StateMachine;

/// <summary>
/// GameManager's game-over state, left by Restart.
/// </summary>
public class GameStateGameOver : State
{
}
