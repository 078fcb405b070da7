// The kind of a track item, given by the level data and handed to its BaseColliders.
public enum PropType
{
	None,
	Coin,
	Fruit,
	Obstacle,
	Car,
	Box,
	Point,
}
