/*
 * Turns CSV text into a list of typed rows. The first CSV line names public fields of the row
 * type, and each later line becomes one new row whose cells are parsed by the field's type and set
 * through reflection. Enum cells that name no member take the value found by
 * Fallback.GetFallbackValue: a field marked with the Fallback attribute, or else one named
 * FALLBACK. A row with a cell that cannot be parsed is logged and left out, and the remaining
 * lines are still read. Once every line is read, a public PostProcess method of the row type, if
 * there is one, gets the whole table, whose rows are then read through Data or by enumerating the
 * table.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.Linq;

/// <summary>
/// Fallback attribute defines a default value that will be returned when fetching a CSV Enum value and the Enum value doesn't exist.
/// Mark individual enum values OR add a FALLBACK field and mark it (useful when not owning the code where the enum is defined).
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Field)]
public class Fallback : System.Attribute 
{
    public Fallback() { }

    /// <summary>
    /// A static method for CSV Parser to use.. AKA inception
    /// </summary>
    /// <param name="type">Enum type.</param>
    public static object GetFallbackValue(System.Type type)
    {
        // if we find any markers inside, return the value
        var fields = type.GetFields();
        // The first public field carrying the attribute, in the order GetFields returns them, is
        // the one used.
        foreach (var f in fields)
        {
            var attr = Attribute.GetCustomAttribute(f, typeof(Fallback)) as Fallback;

            // if we found the fallback field return it
            if (attr != null)
            {
                // Enum members are static fields, so they are read with a null target.
                return f.GetValue(null);
            }
        }

        // if we can find value by constant name FALLBACK then return that
        FieldInfo fieldInfo = type.GetField("FALLBACK");

        // Checked only when no field is marked, so a member named FALLBACK serves as the fallback
        // even without the attribute.
        if (fieldInfo != null)
        {
            return fieldInfo.GetValue(null);
        }

        // Null tells the parser there is no fallback, and it then reports the cell as a format
        // error and drops the row.
        return null;
    }
}


/// <summary>
/// RowDef needs a public parameterless constructor because each CSV line creates its row through
/// new RowDef().
/// </summary>
public class DataTable<RowDef> : IEnumerable<RowDef> where RowDef : BaseRow, new() 
{
    /// <summary>
    /// Holds the rows in file order, without the header line and without any row that failed to
    /// parse; Data hands out this same list.
    /// </summary>
    private List<RowDef> m_data;
    public List<RowDef> Data
    {
        get { return m_data; }
    }
    /// <summary>
    /// Null content gives an empty table and returns before the PostProcess lookup, so PostProcess
    /// is not called for it.
    /// </summary>
    public DataTable(string content)
    {
        if (content == null)
        {
            m_data = new List<RowDef>();
            // this is a fallback table and we use no content 
            return;
        }

        var csv = CSV.Parse(content);
        // The capacity also counts the header line, so it is one more than the most rows that can
        // be added.
        m_data = new List<RowDef>(csv.Count);

        // Each header cell must equal a public field name of RowDef, because GetField matches
        // names case-sensitively.
        var headers = csv[0];

        // lineIndex + 1 is the row number reported in errors, counting the header as row 1: the
        // first data line, at lineIndex 1, is reported as row 2.
        for (int lineIndex = 1; lineIndex < csv.Count; lineIndex++)
        {
            var line = csv[lineIndex];
            // Fields that a line leaves unset keep whatever value new RowDef() gave them. This
            // covers unknown headers, missing trailing cells, and empty nullable or string cells.
            var data = new RowDef();
            // A FormatException thrown while filling this row drops the whole row. Other exception
            // types are not caught here and leave the constructor.
            try
            {
                // Loop bounds come from the cell count, capped at the header count, so cells
                // beyond the last header are ignored.
                for (int headerIndex = 0; headerIndex < line.Count && headerIndex < headers.Count; ++headerIndex)
                {
                    var fieldInfo = typeof(RowDef).GetField(headers[headerIndex]);
                    //Skip if we could not find the field and continue with the rest of the data.
                    if (fieldInfo == null)
                    {
                        // A column with no matching field is ignored, so the CSV can carry extra
                        // columns.
                        continue;
                    }

                    // special case for things that can be either int or null (for example, maxCount can be null for infinite amount)
                    if (fieldInfo.FieldType == typeof(int) || (fieldInfo.FieldType == typeof(int?) && line[headerIndex].Length > 0))
                    {
                        // For int? an empty cell skips this branch and every later one, so the
                        // field stays null. For plain int an empty cell fails TryParse and drops
                        // the row. The other number types, bool and Color below follow the same
                        // rule.
                        int val = 0;
                        if (!int.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        fieldInfo.SetValue(data, val);
                    }
                    else if (fieldInfo.FieldType == typeof(uint) || (fieldInfo.FieldType == typeof(uint?) && line[headerIndex].Length > 0))
                    {
                        uint val = 0;
                        if (!uint.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        fieldInfo.SetValue(data, val);
                    }
                    else if (fieldInfo.FieldType == typeof(long) || (fieldInfo.FieldType == typeof(long?) && line[headerIndex].Length > 0))
                    {
                        long val = 0;
                        if (!long.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        fieldInfo.SetValue(data, val);
                    }
                    else if (fieldInfo.FieldType == typeof(ulong) || (fieldInfo.FieldType == typeof(ulong?) && line[headerIndex].Length > 0))
                    {
                        ulong val = 0;
                        if (!ulong.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        fieldInfo.SetValue(data, val);
                    }
                    else if (fieldInfo.FieldType == typeof(float) || (fieldInfo.FieldType == typeof(float?) && line[headerIndex].Length > 0))
                    {
                        float val = 0f;
                        // Parsing uses the invariant culture, so "1.5" is read the same under any
                        // culture setting.
                        if (!float.TryParse(line[headerIndex], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        fieldInfo.SetValue(data, val);
                    }

                    else if (fieldInfo.FieldType == typeof(double) || (fieldInfo.FieldType == typeof(double?) && line[headerIndex].Length > 0))
                    {
                        double val = 0f;
                        if (!double.TryParse(line[headerIndex], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        fieldInfo.SetValue(data, val);
                    }
                    else if (fieldInfo.FieldType == typeof(string) && line[headerIndex].Length > 0)
                    {
                        // For a string field an empty cell matches no branch, so the field keeps
                        // its initial value rather than becoming an empty string.
                        fieldInfo.SetValue(data, line[headerIndex]);
                    }
                    else if (fieldInfo.FieldType.IsEnum) // for making it easier search all enums
                    {
                        // Enum names are case-sensitive, and a numeric string is checked as a
                        // name, so it never matches a member.
                        if (Enum.IsDefined(fieldInfo.FieldType, line[headerIndex]))
                        {
                            var val = Enum.Parse(fieldInfo.FieldType, line[headerIndex]);
                            fieldInfo.SetValue(data, val);
                        }
                        else
                        {
                            // Also reached for an empty cell, which names no member, so a blank
                            // enum cell takes the fallback value or drops the row.
                            var defaultValue = Fallback.GetFallbackValue(fieldInfo.FieldType);
                            if (defaultValue != null)
                            {
                                fieldInfo.SetValue(data, defaultValue);
                            }
                            else
                            {
                                throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name)
                                    + " and not Fallback was defined");
                            }
                        }
                    }
                    else if (Nullable.GetUnderlyingType(fieldInfo.FieldType) != null && Nullable.GetUnderlyingType(fieldInfo.FieldType).IsEnum) // for making it easier search all enums)
                    {
                        // Unlike the plain enum case, an unknown or empty name here sets nothing
                        // and raises no error, so the field stays null.
                        Type enumType = Nullable.GetUnderlyingType(fieldInfo.FieldType);
                        if (Enum.IsDefined(enumType, line[headerIndex]))
                        {
                            var val = Enum.Parse(enumType, line[headerIndex]);
                            fieldInfo.SetValue(data, val);
                        }
                    }
                    else if (fieldInfo.FieldType == typeof(string[]))
                    {
                        // Empty parts are kept: "a;;b" gives three strings, the middle one empty,
                        // and a trailing ';' adds an empty last string.
                        var separators = new char[] { ';', '\n' };
                        if (line[headerIndex].Length > 0)
                        {
                            var splitStr = line[headerIndex].Split(separators);
                            fieldInfo.SetValue(data, splitStr);
                        }
                        else
                        {
                            fieldInfo.SetValue(data, new string[0]);
                        }
                    }
                    else if (fieldInfo.FieldType == typeof(List<float>))
                    {
                        if (line[headerIndex].Length > 0)
                        {
                            // Each part must parse on its own, so in "1.5;;2" the empty middle
                            // part fails and the whole row is dropped; a trailing ';' does the
                            // same.
                            var parts = line[headerIndex].Split(';');
                            List<float> values = new List<float>(parts.Length);
                            for (int i = 0; i < parts.Length; ++i)
                            {
                                var part = parts[i];
                                float val;
                                if (!float.TryParse(part, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                                {
                                    throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, part, "float"));
                                }
                                values.Add(val);
                            }
                            fieldInfo.SetValue(data, values);
                        }
                        else
                        {
                            fieldInfo.SetValue(data, new List<float>());
                        }
                    }
                    else if (fieldInfo.FieldType == typeof(int[]))
                    {
                        if (line[headerIndex].Length > 0)
                        {
                            var parts = line[headerIndex].Split(';');
                            int[] values = new int[parts.Length];
                            for (int i = 0; i < parts.Length; ++i)
                            {
                                var part = parts[i];
                                int val;
                                // Unlike the float cases, this int parse uses the current
                                // culture's default integer style.
                                if (!int.TryParse(part, out val))
                                {
                                    throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, part, "int"));
                                }
                                values[i] = val;
                            }
                            fieldInfo.SetValue(data, values);
                        }
                        else
                        {
                            fieldInfo.SetValue(data, new int[0]);
                        }
                    }
                    else if (fieldInfo.FieldType == typeof(Vector2))
                    {
                        if (line[headerIndex].Length > 0)
                        {
                            var parts = line[headerIndex].Split(';');
                            Vector2 resulting_vector = new Vector2();
                            // Needs at least two ';' parts. Fewer parts is a format error.
                            if (parts.Length < 2)
                            {
                                throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                            }
                            // Only the first two parts are read: "1;2;3" gives (1, 2), and the
                            // third part is ignored without being checked.
                            for (int i = 0; i < 2; ++i)
                            {
                                var part = parts[i];
                                float val;
                                if (!float.TryParse(part, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                                {
                                    throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, part, "float"));
                                }
                                if (i == 0)
                                    resulting_vector.x = val;
                                else
                                    resulting_vector.y = val;

                            }
                            fieldInfo.SetValue(data, resulting_vector);
                        }
                        else
                        {
                            fieldInfo.SetValue(data, Vector2.zero);
                        }
                    }
                    else if (fieldInfo.FieldType == typeof(bool) || (fieldInfo.FieldType == typeof(bool?) && line[headerIndex].Length > 0))
                    {
                        // Only these four exact, case-sensitive strings are accepted, so "true" or
                        // "1" drops the row; -1 and TRUE mean true, 0 and FALSE mean false. An
                        // empty cell drops the row too, unless the field is bool?.
                        if (line[headerIndex] != "-1" && line[headerIndex] != "0" && line[headerIndex] != "TRUE" && line[headerIndex] != "FALSE")
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        bool val = ((line[headerIndex] == "-1" || line[headerIndex] == "TRUE") ? true : false);
                        fieldInfo.SetValue(data, val);
                    }
                    else if (fieldInfo.FieldType == typeof(Color) || (fieldInfo.FieldType == typeof(Color?) && line[headerIndex].Length > 0))
                    {
                        Color val = new Color();
                        uint tmpcol = 0;
                        // The cell is read as bare hexadecimal digits, because
                        // NumberStyles.HexNumber takes no "#" or "0x" prefix; the number is then
                        // turned into a Color by the FromU32 extension.
                        if (!uint.TryParse(line[headerIndex], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out tmpcol))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], fieldInfo.FieldType.Name));
                        }
                        val = val.FromU32(tmpcol);
                        fieldInfo.SetValue(data, val);
                    }
                }
                // Reached only when every handled cell of the line parsed, so a partly filled row
                // is never added.
                m_data.Add(data);
            }
            catch (FormatException fe)
            {
                // The logged message comes from FormatError and names the row type, column, row
                // number, cell text and target type.
                Debug.LogError(fe.Message);
            }
        }

        // Looked up after all lines are read. It is invoked with a null target and the table as
        // its one argument, so a public static method taking this DataTable fits the call.
        MethodInfo postProcessMethod = typeof(RowDef).GetMethod("PostProcess");

        if (postProcessMethod != null)
        {
            postProcessMethod.Invoke(null, new object[] { this });
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Both enumerators walk Data, so a foreach over the table gives the kept rows in file
        // order.
        return Data.GetEnumerator();
    }

    public IEnumerator<RowDef> GetEnumerator()
    {
        return Data.GetEnumerator();
    }

    private static string FormatError(string column, int row, string value, string type)
    {
        // For example, the cell "fast" in a float column on row 3 ends with: because "fast" can
        // not be parsed as "Single", since Single is the type name of float.
        return string.Format("Parsing {0} column \"{1}\" failed on row {2} because \"{3}\" can not be parsed as \"{4}\"", typeof(RowDef).Name, column, row, value, type);
    }
}
