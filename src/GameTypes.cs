/// <summary>
/// Program.Build plays level 1 as Classic and level 2 as TimeAttack.
/// </summary>
public enum GameTypes
{
	Classic,//lives, a bad slice ends the round
	TimeAttack//timer, a bad slice costs score
}
