/*
 * Writes a colour as four floats in r, g, b, a order and reads them back in that same order, so
 * both sides must agree on it.
 */
using UnityEngine;
using System.IO;

public static class SerializationUtils
{
	public static void SerializeColor(BinaryWriter writer, Color color)
	{
		writer.Write(color.r);
		writer.Write(color.g);
		writer.Write(color.b);
		writer.Write(color.a);
	}

	public static Color DeserializeColor(BinaryReader reader)
	{
		return new Color(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	}
}
