// Art eines Feuerwehrmanns auf der Wache: normaler Kollege oder der Chef (Tutorial).
public enum AICharacterFeuerwacheType
{
	Normal,
	Chef
}
