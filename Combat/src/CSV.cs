/*
 * Splits CSV text into rows of trimmed cell strings in one pass, with a flag that tracks whether
 * the scan is inside quotes. Quoted text may hold commas and line breaks, and a doubled quote
 * inside quotes produces one quote character. Rows end at \n or \r\n, and blank lines add no row.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class CSV {
    /// <summary>
    /// Turns csv string into list<list<cell as string>>
    /// Little bit redundant, but allows things like a string with a comma in it, or 
    /// having a newline in a cell using quoted strings
    /// </summary>
    public static List<List<string>> Parse(string text) {
        var output = new List<List<string>>();
        bool inQuote = false;
        var buffer = new StringBuilder();
        var currentline = new List<string>();

        for (int i = 0; i < text.Length; i++) {
            if (inQuote) {
                var c = text[i];
                // A doubled quote appends one quote and skips the second. A single quote only ends
                // quoting, and any text after it still joins the same cell.
                if (c == '"') {
                    if (i < (text.Length - 1) && text[i + 1] == '"') {
                        buffer.Append(text[i]);
                        i++;
                    } else {
                        inQuote = false;
                    }
                } else {
                    buffer.Append(text[i]);
                }
            } else {
                switch (text[i]) {
                    default:
                        buffer.Append(text[i]);
                        break;
                    case '\n':
                    case '\r':
                        if (!inQuote) {
                            // A \r that is not followed by \n falls through without being
                            // appended, so it neither ends the row nor appears in the cell.
                            bool hadnewline = text[i] == '\n';
                            if (!hadnewline) {
                                if (i < text.Length - 1 && text[i + 1] == '\n') {
                                    hadnewline = true;
                                }
                            }
                            if (hadnewline)
                            {
                                string entry = buffer.ToString().Trim();
                                // An empty last cell is kept only when the row already has cells:
                                // "a,\n" gives ["a",""], while a blank line adds nothing.
                                if(entry != string.Empty || currentline.Count > 0)
                                {
                                    currentline.Add(entry);
                                }
                                if (currentline.Count > 0)
                                {
                                    output.Add(currentline);
                                }
                                buffer.Length = 0;
                                currentline = new List<string>();
                                // jump over the \n of a \r\n
                                if (text[i] == '\r') i++;
                            }
                        }
                        break;
                    case '"':
                        inQuote = true;
                        break;
                    case ',':
                        // Trim also strips spaces kept inside quotes at a cell's ends: " a " in
                        // quotes becomes "a".
                        currentline.Add(buffer.ToString().Trim());
                        buffer.Length = 0;
                        break;
                }
            }
        }

        string lastEntry = buffer.ToString().Trim();
        // At the end of the text an empty last cell is dropped, so a trailing "a," gives ["a"],
        // unlike "a,\n".
        if(lastEntry != string.Empty)
        {
            currentline.Add(lastEntry);
        }
        if (currentline.Count > 0)
        {
            output.Add(currentline);
        }

        return output;
    }
}
