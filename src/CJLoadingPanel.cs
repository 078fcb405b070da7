// A race dialog that GSDCar keeps shown over the race; nothing in this code opens it.
public class CJLoadingPanel : UIBoxBase { }
