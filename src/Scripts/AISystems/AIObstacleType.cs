// Was ein AISensor vor sich sieht (AIObstacle.type).
public enum AIObstacleType
{
	None,
	Character,
	FireTruck,
	DekoCar,
	Wall
}
