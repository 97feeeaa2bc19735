using ByTheTale.StateMachine;

/// <summary>
/// GameManager's playing state: the only one in which the player takes jump input.
/// </summary>
public class GameStatePlaying : State
{
}
