/*
 * Greedily word-wraps text split on spaces, tabs and newlines, and reports the longest line's
 * length and the number of lines.
 */
using UnityEngine;

public class StringUtil {
	public static string WrapText(string text, int charWidth, out int pMaxNumChars, out int pNumLines) {
		string output = string.Empty;
		string[] words = text.Split(new char[] { ' ', '\t', '\n'});

        int numLines = 1;
        int maxNumChars = 0;
        int i;

		string currLine = string.Empty;
		for (i = 0; i < words.Length; ++i) {
			if (currLine.Length > 0) {
				currLine += " ";
			}
			currLine += words[i];

			// The word that pushes a line past charWidth stays on that line, so lines can be
			// longer than the width: "aa bb cc" at width 4 gives "aa bb\ncc", with 2 lines and a
			// longest line of 5.
			if (currLine.Length > charWidth || i == words.Length -1) {
				if (output.Length > 0) {
					output += "\n";
                    numLines += 1;
				}
                maxNumChars = Mathf.Max(maxNumChars, currLine.Length);
				output += currLine;
				currLine = string.Empty;
			}
		}

        pNumLines = numLines;
        pMaxNumChars = maxNumChars;

		return output;
	}
}
