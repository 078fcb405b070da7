// A rotation path (Data/Json/RotationID, keyed by its int id): the path's points and their normal points, "x*y*z|...", paired by index as RotationGameNormal shows them.
public class RotationIDData
{
	public string RoadPoints;
	public string NormalPoints;
}
