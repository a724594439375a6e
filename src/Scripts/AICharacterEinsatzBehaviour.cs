// Verhalten einer Einsatzkraft am Einsatzort (aus verhaltenFxx in GameGlobals).
public enum AICharacterEinsatzBehaviour
{
	Idle,
	Follow,
	SearchFire,
	SearchFail,
	Medic
}
