// Figur eines Passanten im Terminal (waehlt Animationen und Stimmen).
public enum AICharacterCrowdType
{
	MaleNormal,
	MaleFat,
	FemaleNormal
}
