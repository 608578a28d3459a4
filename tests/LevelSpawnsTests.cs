/*
 * Checks LevelSpawns on the shipped DefaultLevel grid with traced indices: placing spawns in
 * segments, following new settings and removed sections, moving or copying selections, a binary
 * round trip, firing point weights, markers and gizmos. xUnit makes a new instance for each test,
 * so each test gets its own LevelSpawns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class LevelSpawnsTests
{
	// The shipped settings: 3 segments of 10 cells, 12 high, 2 units a cell.
	private LevelSpawns _spawns = new LevelSpawns(LevelBaseSettings.LoadSettings("DefaultLevel"));

	[Fact]
	public void SpawnsLandInTheSegmentOfTheirXSortedAndCounted()
	{
		// At 30 wide, (15, 2) is index 2 * 30 + 15 = 75, the cell set again by index below, and
		// (12, 0) is 12; both lie in segment 1, x 10 to 19.
		_spawns[new GridPoint(15, 2)] = true;
		_spawns[new GridPoint(12, 0)] = true;
		_spawns[75] = true;
		_spawns[3] = true;
		_spawns[new GridPoint(30, 0)] = true;
		// (30, 0) is off the grid and is dropped, so three cells count.
		Assert.Equal(3, _spawns.spawnCount);
		Assert.Equal(new List<int> { 12, 75 }, _spawns.SegmentIndices(1));
		Assert.Equal(1, _spawns.SegmentSpawnCount(0));
		Assert.True(_spawns[new GridPoint(3, 0)]);
		Assert.False(_spawns[new GridPoint(30, 0)]);
		Assert.Equal(0, _spawns.SegmentSpawnCount(3));
		// Past the last segment the count is 0, but the index list is null.
		Assert.Null(_spawns.SegmentIndices(3));

		_spawns[new GridPoint(12, 0)] = false;
		_spawns[3] = false;
		Assert.Equal(new List<int> { 75 }, _spawns.SegmentIndices(1));
		Assert.Equal(1, _spawns.spawnCount);
	}

	[Fact]
	public void NewSegmentSettingsMoveSpawnsToTheirNewSegment()
	{
		_spawns[new GridPoint(12, 1)] = true;
		_spawns[new GridPoint(25, 1)] = true;
		// The grid is still 30 wide, so the indices stay 42 and 55, but (12, 1) now falls in
		// segment 0, below x 15.
		_spawns.settings = new LevelBaseSettings { segments = 2, segmentWidth = 15, height = 12, scale = 2 };
		Assert.Equal(2, _spawns.segmentCount);
		Assert.Equal(new List<int> { 42 }, _spawns.SegmentIndices(0));
		Assert.Equal(new List<int> { 55 }, _spawns.SegmentIndices(1));

		// At 20 wide, (12, 1) becomes 20 + 12 = 32 in segment 1, and (25, 1), now off the grid, is
		// in no segment.
		_spawns.settings = new LevelBaseSettings { segments = 2, segmentWidth = 10, height = 12, scale = 2 };
		Assert.Empty(_spawns.SegmentIndices(0));
		Assert.Equal(new List<int> { 32 }, _spawns.SegmentIndices(1));
	}

	[Fact]
	public void SerializedSpawnsReadBackWithTheirColourAndSettings()
	{
		_spawns.drawColor = new Color(1f, 0.5f, 0.25f, 1f);
		_spawns[5] = true;
		_spawns[45] = true;
		_spawns[99] = true;
		MemoryStream stream = new MemoryStream();
		_spawns.Serialize(new BinaryWriter(stream));
		stream.Position = 0;
		LevelSpawns read = new LevelSpawns(new BinaryReader(stream));
		// The settings come back by name, hence width 30; 45 is (15, 1) in segment 1, while 5 and
		// 99 sit in segment 0.
		Assert.Equal("DefaultLevel", read.settings.name);
		Assert.Equal(30, read.width);
		Assert.Equal(_spawns.drawColor, read.drawColor);
		for(int i = 0; i < 3; i++)
		{
			Assert.Equal(_spawns.SegmentIndices(i), read.SegmentIndices(i));
		}
	}

	[Fact]
	public void FiringPointWeightsTakeTheHighestOfTheCellAndTwoAbove()
	{
		FiringPoint f = new FiringPoint { width = 30, height = 12, leastBounceWeights = new float[360] };
		f.leastBounceWeights[5] = 0.1f;
		f.leastBounceWeights[35] = 0.7f;
		f.leastBounceWeights[65] = 0.3f;
		f.leastBounceWeights[95] = 0.9f;
		f.leastBounceWeights[345] = 0.4f;
		_spawns[5] = true;
		_spawns[345] = true;
		// Spawn 5 takes the highest of column 5, rows 0 to 2 (indices 5, 35, 65), which is 0.7,
		// leaving out 0.9 three rows up; spawn 345 on the top row keeps its own 0.4.
		FiringPointWeights weights = _spawns.CalculateFiringPointWeights(f, 0);
		Assert.Equal(new[] { 0.7f }, weights.segments[0]);
		Assert.Equal(new[] { 0.4f }, weights.segments[1]);
		Assert.Empty(weights.segments[2]);
		// Only the argument 0 gives weights here; 1 and -1 give null.
		Assert.Null(_spawns.CalculateFiringPointWeights(f, 1));
		Assert.Null(_spawns.CalculateFiringPointWeights(f, -1));
	}

	[Fact]
	public void MoveSelectionMovesOrCopiesAValidSelection()
	{
		_spawns[new GridPoint(1, 1)] = true;
		_spawns[new GridPoint(2, 1)] = true;
		GridSelection selection = new GridSelection { start = new GridPoint(1, 1), width = 2, height = 1 };
		GridSelection target = new GridSelection { start = new GridPoint(11, 5), width = 2, height = 1 };
		_spawns.MoveSelection(selection, target, false);
		Assert.False(_spawns[new GridPoint(1, 1)]);
		Assert.True(_spawns[new GridPoint(11, 5)]);
		Assert.True(_spawns[new GridPoint(12, 5)]);

		_spawns.MoveSelection(target, selection, true);
		Assert.True(_spawns[new GridPoint(12, 5)]);
		Assert.True(_spawns[new GridPoint(2, 1)]);
		Assert.Equal(4, _spawns.spawnCount);

		// The first target ends at x 31, past the grid, and the second selection has no size, so
		// neither call changes anything.
		_spawns.MoveSelection(selection, new GridSelection { start = new GridPoint(29, 0), width = 2, height = 1 }, false);
		_spawns.MoveSelection(new GridSelection { start = new GridPoint(1, 1) }, target, false);
		Assert.True(_spawns[new GridPoint(1, 1)]);
		Assert.Equal(4, _spawns.spawnCount);
	}

	[Fact]
	public void RemoveSectionsShiftsKeptSpawnsLeft()
	{
		_spawns[new GridPoint(3, 1)] = true;
		_spawns[new GridPoint(13, 1)] = true;
		_spawns[new GridPoint(23, 2)] = true;
		LevelBaseSettings two = new LevelBaseSettings { segments = 2, segmentWidth = 10, height = 12, scale = 2 };
		// Section 1 goes, taking (13, 1) with it, and (23, 2) shifts one segment left to (13, 2).
		_spawns.RemoveSections(two, new[] { 1 });
		Assert.Equal(2, _spawns.spawnCount);
		Assert.True(_spawns[new GridPoint(3, 1)]);
		Assert.True(_spawns[new GridPoint(13, 2)]);
	}

	[Fact]
	public void MarkersStandHalfACellBelowAndDrawMarksEachSpawn()
	{
		_spawns[new GridPoint(4, 3)] = true;
		SpawnMarker marker = new GameObject("Marker").AddComponent<SpawnMarker>();
		_spawns.CreateMarkers(marker);
		SpawnMarker placed = Assert.Single(_spawns.SegmentMarkers(0));
		Assert.NotSame(marker, placed);
		// Cell (4, 3) at 2 units a cell has its centre at (4.5 * 2, 3.5 * 2) = (9, 7); the marker
		// sits half a cell lower.
		Assert.Equal(new Vector3(9f, 6f, 0f), placed.transform.position);
		Assert.Empty(_spawns.SegmentMarkers(1));

		Gizmos.spheres.Clear();
		Gizmos.wireSpheres.Clear();
		_spawns.Draw();
		// Draw marks the cell centre (9, 7) with both a solid and a wire sphere.
		Assert.Equal(new[] { new Vector3(9f, 7f, 0f) }, Gizmos.spheres);
		Assert.Equal(Gizmos.spheres, Gizmos.wireSpheres);
	}
}
