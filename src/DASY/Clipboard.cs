/*
 * Holds blocks, connections and parameter tuples in one static slot shared by the whole program;
 * HasData is true whenever Data is set.
 */
using System;
using System.Collections.Generic;
using DASY.Blocks;
using DASY.Connections;
using DASY.Parameters;

namespace DASY
{
	public class ClipboardData
	{
		public IList<Block> Blocks { get; set; }
		public IList<Connection> Connections { get; set; }
		public IList<Tuple<Parameter, Block, double>> Parameters { get; set; }
	}

	public static class Clipboard
	{
		public static ClipboardData Data { get; set; }
		
		public static bool HasData
		{
			get { return Data != null; }
		}
	}
}
