// The physics layers of the MB track: the road's ground, the obstacles and the boost boxes.
public enum Layers
{
	Barricades = 24,
	RayBox = 25,
	RayGround = 23,
}
