/*
 * Stores spawn cells of a level grid as per-segment sorted lists of flat cell indices, where a
 * cell's segment is its x coordinate divided by the settings' segment width. The outer indexers
 * turn a GridPoint or index into a segment through GetSegmentAtPoint and then set or clear the
 * index in that segment. Changing settings or removing sections re-encodes every index, decoding
 * with the old width and height and encoding with the new ones. The same data is drawn as gizmos,
 * turned into marker instances, turned into firing-point weights, and written to or read from a
 * binary stream in matching order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

[Serializable]
public class LevelSpawns
{
	/// <summary>
	/// One segment's spawn cells; indices holds grid-wide flat indices, not positions local to the
	/// segment.
	/// </summary>
	[Serializable]
	protected class LevelSpawnSegment
	{
		public List<int> indices;

		public List<SpawnMarker> markers;

		/// <summary>
		/// Starts empty with room for 30 indices.
		/// </summary>
		public LevelSpawnSegment()
		{
			indices = new List<int>(30);
		}

		/// <summary>
		/// Reads a ushort count and then that many ushort indices, mirroring Serialize; markers
		/// stays null until CreateMarkers runs.
		/// </summary>
		public LevelSpawnSegment(BinaryReader reader)
		{
			int count = reader.ReadUInt16();
			indices = new List<int>(count);
			for (int i = 0; i < count; i++)
			{
				indices.Add(reader.ReadUInt16());
			}
		}

		/// <summary>
		/// True when the index is present; setting true or false adds or removes it, and a repeat
		/// does nothing.
		/// </summary>
		public bool this[int i]
		{
			get { return indices.Contains(i); }
			set
			{
				if (value)
				{
					AddIndex(i);
				}
				else
				{
					RemoveIndex(i);
				}
			}
		}

		/// <summary>
		/// Keeps indices free of duplicates and sorted ascending after every add.
		/// </summary>
		public void AddIndex(int ind)
		{
			if (indices.Contains(ind))
			{
				return;
			}
			indices.Add(ind);
			indices.Sort();
		}

		public void RemoveIndex(int ind)
		{
			int position = indices.IndexOf(ind);
			if (position < 0)
			{
				return;
			}
			indices.RemoveAt(position);
		}

		/// <summary>
		/// Gives one weight per stored index, in list order, as the largest leastBounceWeights
		/// value over the cell and up to two cells above it; once PointToIndex gives a negative
		/// index, y stops advancing, so the remaining passes add nothing.
		/// </summary>
		public float[] FiringPointWeights(FiringPoint f)
		{
			List<float> weights = new List<float>(indices.Count);
			foreach (int index in indices)
			{
				GridPoint gridPoint = GridUtils.IndexToPoint(f.width, f.height, index);
				float val = 0f;
				for (int i = 0; i < 3; i++)
				{
					int pointIndex = GridUtils.PointToIndex(f.width, f.height, gridPoint);
					if (pointIndex >= 0)
					{
						val = Mathf.Max(val, f.leastBounceWeights[pointIndex]);
						gridPoint.y++;
					}
				}
				weights.Add(val);
			}
			return weights.ToArray();
		}

		/// <summary>
		/// Uses the Gizmos.color the caller set: an opaque wire sphere plus a filled sphere at
		/// quarter alpha, with a radius of half the cell scale.
		/// </summary>
		public void Draw(int w, int h, int s)
		{
			Color color = Gizmos.color;
			float radius = 0.5f * s;
			for (int i = 0; i < indices.Count; i++)
			{
				Vector3 position = GridUtils.PositionAtIndex(w, h, indices[i], s);
				color.a = 1f;
				Gizmos.color = color;
				Gizmos.DrawWireSphere(position, radius);
				color.a = 0.25f;
				Gizmos.color = color;
				Gizmos.DrawSphere(position, radius);
			}
		}

		/// <summary>
		/// Replaces markers with fresh instances, lowered by half a cell so each sits at the bottom
		/// of its sphere.
		/// </summary>
		public void CreateMarkers(SpawnMarker m, int w, int h, int s)
		{
			markers = new List<SpawnMarker>(indices.Count);
			for (int i = 0; i < indices.Count; i++)
			{
				Vector3 position = GridUtils.PositionAtIndex(w, h, indices[i], s) - new Vector3(0f, 0.5f * s, 0f);
				markers.Add(UnityEngine.Object.Instantiate(m, position, Quaternion.identity));
			}
		}

		/// <summary>
		/// Counts and indices are cast to ushort, so both must stay below 65536 to read back
		/// unchanged.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write((ushort) indices.Count);
			for (int i = 0; i < indices.Count; i++)
			{
				writer.Write((ushort)indices[i]);
			}
		}
	}

	[SerializeField]
	[HideInInspector]
	protected LevelBaseSettings _settings;

	[HideInInspector]
	[SerializeField]
	protected LevelSpawnSegment[] _segments;

	public Color drawColor = Color.green;

	public int width
	{
		get { return _settings.width; }
	}

	public int height
	{
		get { return _settings.height; }
	}

	public int segmentWidth
	{
		get { return _settings.segmentWidth; }
	}

	public int scale
	{
		get { return _settings.scale; }
	}

	/// <summary>
	/// Sums the index counts of all segments.
	/// </summary>
	public int spawnCount
	{
		get
		{
			int count = 0;
			for (int i = 0; i < _segments.Length; i++)
			{
				count += _segments[i].indices.Count;
			}
			return count;
		}
	}

	public int segmentCount
	{
		get { return _segments.Length; }
	}

	/// <summary>
	/// A null assignment is ignored; segments are rebuilt only when the segment count or segment
	/// width changes.
	/// </summary>
	public LevelBaseSettings settings
	{
		get { return _settings; }
		set
		{
			if (value == null)
			{
				return;
			}
			LevelBaseSettings oldSettings = _settings;
			_settings = value;
			int oldSegments = (oldSettings != null) ? oldSettings.segments : 0;
			int oldSegmentWidth = (oldSettings != null) ? oldSettings.segmentWidth : 0;
			if (oldSegments != _settings.segments || oldSegmentWidth != _settings.segmentWidth)
			{
				// Fills a fresh array first, so the old indices can still be read from _segments.
				LevelSpawnSegment[] segments = new LevelSpawnSegment[settings.segments];
				for (int i = 0; i < segments.Length; i++)
				{
					segments[i] = new LevelSpawnSegment();
				}
				List<GridPoint> points = new List<GridPoint>(100);
				// When there were no old settings, the new ones decode the old indices.
				LevelBaseSettings storedSettings = (oldSettings != null) ? oldSettings : _settings;
				for (int j = 0; j < _segments.Length; j++)
				{
					foreach (int index in _segments[j].indices)
					{
						// Points are decoded with the width and height the indices were stored under.
						points.Add(GridUtils.IndexToPoint(storedSettings.width, storedSettings.height, index));
					}
				}
				_segments = segments;
				for (int k = 0; k < points.Count; k++)
				{
					// Re-adding through the point indexer encodes with the new settings; points
					// whose segment no longer exists are dropped.
					this[points[k]] = true;
				}
			}
		}
	}

	/// <summary>
	/// A point maps to a segment by its x alone; a point past the last segment reads false and
	/// writes nothing.
	/// </summary>
	public bool this[GridPoint p]
	{
		get
		{
			LevelSpawnSegment segmentAtPoint = GetSegmentAtPoint(p);
			if (segmentAtPoint == null)
			{
				return false;
			}
			return segmentAtPoint[GridUtils.PointToIndex(_settings.width, _settings.height, p)];
		}
		set
		{
			LevelSpawnSegment segmentAtPoint = GetSegmentAtPoint(p);
			if (segmentAtPoint == null)
			{
				return;
			}
			segmentAtPoint[GridUtils.PointToIndex(_settings.width, _settings.height, p)] = value;
		}
	}

	/// <summary>
	/// Decodes the index only to find its segment, then stores the index itself unchanged.
	/// </summary>
	public bool this[int i]
	{
		get
		{
			LevelSpawnSegment segmentAtPoint = GetSegmentAtPoint(GridUtils.IndexToPoint(_settings.width, _settings.height, i));
			if (segmentAtPoint == null)
			{
				return false;
			}
			return segmentAtPoint[i];
		}
		set
		{
			LevelSpawnSegment segmentAtPoint = GetSegmentAtPoint(GridUtils.IndexToPoint(_settings.width, _settings.height, i));
			if (segmentAtPoint == null)
			{
				return;
			}
			segmentAtPoint[i] = value;
		}
	}

	/// <summary>
	/// Only the upper bound is checked.
	/// </summary>
	public int SegmentSpawnCount(int segment)
	{
		if (segment >= _segments.Length)
		{
			return 0;
		}
		return _segments[segment].indices.Count;
	}

	/// <summary>
	/// Needs three consecutive segments starting at startSegment; for example, with 5 segments only
	/// starts 0 to 2 return weights.
	/// </summary>
	public FiringPointWeights CalculateFiringPointWeights(FiringPoint f, int startSegment)
	{
		if (startSegment < 0)
		{
			return null;
		}
		if (startSegment + 2 >= _segments.Length)
		{
			return null;
		}
		return new FiringPointWeights(_segments[startSegment].FiringPointWeights(f), _segments[startSegment + 1].FiringPointWeights(f), _segments[startSegment + 2].FiringPointWeights(f));
	}

	/// <summary>
	/// Returns the segment's live list, so changes made by the caller change the stored spawns.
	/// </summary>
	public List<int> SegmentIndices(int ind)
	{
		if (ind >= _segments.Length)
		{
			return null;
		}
		return _segments[ind].indices;
	}

	public List<SpawnMarker> SegmentMarkers(int ind)
	{
		if (ind >= _segments.Length)
		{
			return null;
		}
		return _segments[ind].markers;
	}

	public void Draw()
	{
		if (_segments == null)
		{
			return;
		}
		Gizmos.color = drawColor;
		for (int i = 0; i < _segments.Length; i++)
		{
			_segments[i].Draw(_settings.width, _settings.height, _settings.scale);
		}
	}

	/// <summary>
	/// Copies the whole source area into a buffer before writing, so an overlapping destination
	/// (for example, moving one cell right) never reads cells already overwritten; without dupe the
	/// source is cleared first, and any part still inside the destination is then refilled.
	/// </summary>
	public void MoveSelection(GridSelection selectedArea, GridSelection newArea, bool dupe)
	{
		if (!selectedArea.CheckValid(_settings.width, _settings.height))
		{
			return;
		}
		if (!newArea.CheckValid(_settings.width, _settings.height))
		{
			return;
		}
		bool[,] buffer = new bool[selectedArea.width, selectedArea.height];
		for (int i = 0; i < selectedArea.width; i++)
		{
			for (int j = 0; j < selectedArea.height; j++)
			{
				GridPoint p = new GridPoint(selectedArea.start.x + i, selectedArea.start.y + j);
				buffer[i, j] = this[p];
				if (!dupe)
				{
					this[p] = false;
				}
			}
		}
		for (int k = 0; k < selectedArea.width; k++)
		{
			for (int l = 0; l < selectedArea.height; l++)
			{
				// Copies every buffered cell, so empty cells clear spawns at the destination as
				// well.
				this[new GridPoint(newArea.start.x + k, newArea.start.y + l)] = buffer[k, l];
			}
		}
	}

	public void CreateMarkers(SpawnMarker m)
	{
		for (int i = 0; i < _segments.Length; i++)
		{
			_segments[i].CreateMarkers(m, _settings.width, _settings.height, _settings.scale);
		}
	}

	/// <summary>
	/// Writes the settings name, color and a byte-sized segment count, so more than 255 segments
	/// would not read back; the reading constructor consumes the same order.
	/// </summary>
	public void Serialize(BinaryWriter writer)
	{
		writer.Write(_settings.name);
		SerializationUtils.SerializeColor(writer, drawColor);
		writer.Write((byte) _segments.Length);
		for (int i = 0; i < _segments.Length; i++)
		{
			_segments[i].Serialize(writer);
		}
	}

	public LevelSpawns(LevelBaseSettings s)
	{
		_settings = s;
		_segments = new LevelSpawnSegment[s.segments];
		for (int i = 0; i < _segments.Length; i++)
		{
			_segments[i] = new LevelSpawnSegment();
		}
	}

	/// <summary>
	/// Loads settings by the stored name, then reads segments in the order Serialize wrote them.
	/// </summary>
	public LevelSpawns(BinaryReader reader)
	{
		_settings = LevelBaseSettings.LoadSettings(reader.ReadString());
		drawColor = SerializationUtils.DeserializeColor(reader);
		_segments = new LevelSpawnSegment[reader.ReadByte()];
		for (int i = 0; i < _segments.Length; i++)
		{
			_segments[i] = new LevelSpawnSegment(reader);
		}
	}

	/// <summary>
	/// Drops the listed segment numbers and moves later segments left by one segment width for each
	/// removed segment before them; for example, removing segment 1 gives segment 2 a shift of one
	/// segmentWidth. s.segments must be at least the number of kept segments.
	/// </summary>
	public void RemoveSections(LevelBaseSettings s, int[] sections)
	{
		LevelSpawnSegment[] segments = new LevelSpawnSegment[s.segments];
		int kept = 0;
		for (int i = 0; i < _segments.Length; i++)
		{
			if (Array.IndexOf(sections, i) >= 0)
			{
				continue;
			}
			LevelSpawnSegment levelSpawnSegment = _segments[i];
			segments[kept] = levelSpawnSegment;
			int shift = (i - kept) * s.segmentWidth;
			for (int j = 0; j < levelSpawnSegment.indices.Count; j++)
			{
				// Decodes with the current settings and re-encodes with s, so the index fits the
				// new grid.
				GridPoint gridPoint = GridUtils.IndexToPoint(_settings.width, _settings.height, levelSpawnSegment.indices[j]);
				gridPoint.x -= shift;
				levelSpawnSegment.indices[j] = GridUtils.PointToIndex(s.width, s.height, gridPoint);
			}
			kept++;
		}
		// Settings are replaced only after every index has been decoded with the old width and
		// height.
		_settings = s;
		_segments = segments;
	}

	/// <summary>
	/// For example, with segmentWidth 10, x = 25 falls in segment 2.
	/// </summary>
	protected LevelSpawnSegment GetSegmentAtPoint(GridPoint p)
	{
		int segment = p.x / _settings.segmentWidth;
		if (segment >= _segments.Length)
		{
			return null;
		}
		return _segments[segment];
	}
}
