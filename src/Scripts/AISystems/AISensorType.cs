// Einbaulage eines AISensor am Fahrzeug.
public enum AISensorType
{
	Front,
	Left,
	Right,
	FrontLeft,
	FrontRight
}
