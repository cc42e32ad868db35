/// <summary>
/// One piece of the track; the run links each cell to the one after it.
/// </summary>
public class TrackCell
{
	public enCellType CellType;
	public TrackCell NextCell;

	public TrackCell GetNextCell()
	{
		return NextCell;
	}
}
