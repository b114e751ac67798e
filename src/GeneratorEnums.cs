/// <summary>
/// Option sets for a map generator: two or three dimensions, which plane the map lies in, which
/// maze algorithm to use, and which kinds of generated objects a selection covers.
/// </summary>
public enum MapDimensionsType {
	TWO_DEE = 0,
	THREE_DEE = 1
}

public enum MapPlaneOrientation {
	XZ = 0,
	XY = 1,
	YZ = 2
}

public enum MazeGenerationAlgorithmChoice {
	HuntAndKill = 0,
	RecursiveBacktracker = 1
}

public enum SelectionObjectType {
	All = 0,
	Walls = 1,
	Rocks = 2,
	Floors = 3,
	Columns = 4,
	Ceilings = 5,
	Doors = 6,
	Rooms = 7,
	Corridors = 8,
	Walkable = 9,
	Unwalkable = 10,
	RoomFloors = 11,
	CorridorFloors = 12,
	RoomColumns = 13,
	CorridorColumns = 14,
	InsideRoomColumns = 15,
	PassageColumns = 16,
	RoomCeilings = 17,
	CorridorCeilings = 18,
	RoomWalls = 19,
	CorridorWalls = 20,
	Perimeter = 21
}
