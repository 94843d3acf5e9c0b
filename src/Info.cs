/// <summary>
/// Keeps the day and rebirth counters in static fields that SaveManager stores.
/// </summary>
public class Info {

	public static SaveInfo currentSave = new SaveInfo ();

	public static RebirthInfo rebirth = new RebirthInfo ();
}

public class SaveInfo {
	public int nDay;
}

public class RebirthInfo {
	public int nNewStone;
	public int nNewMedal;
	public int nRuby;
}
