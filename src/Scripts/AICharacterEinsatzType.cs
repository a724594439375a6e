// Ausruestung einer Einsatzkraft (Reihenfolge = anzugFxx in GameGlobals: 0..3).
public enum AICharacterEinsatzType
{
	Normal,
	Atemschutz,
	Schutzanzug,
	Sanitaeter
}
