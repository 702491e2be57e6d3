using UnityEngine;
public class CsvParser {
	
	// Returns grid[column, row] with one row more than the text has lines; cells of the lines are never
	// null, short lines are padded with empty cells.
	public static string[,] SplitCsvGrid(string text) {
		string[] lines = text.TrimEnd('\r', '\n').Split('\n');
		int width = 0;
		for(int i = 0 ; i < lines.Length ; i ++) width = System.Math.Max(width, lines[i].Split(',').Length);
		string[,] grid = new string[width, lines.Length + 1];
		for(int y = 0 ; y < lines.Length ; y ++) {
			string[] cells = lines[y].TrimEnd('\r').Split(',');
			for(int x = 0 ; x < width ; x ++) grid[x, y] = x < cells.Length ? cells[x].Trim() : "";
		}
		return grid;
	}
	
	public static void DebugOutputGrid(string[,] grid) {
		string text = "";
		for(int y = 0 ; y < grid.GetUpperBound(1) ; y ++) {
			for(int x = 0 ; x <= grid.GetUpperBound(0) ; x ++) text += (x > 0 ? "," : "") + grid[x, y];
			text += "|";
		}
		Util.d(text);
	}
}
