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
        foreach (var f in fields)
        {
            var attr = Attribute.GetCustomAttribute(f, typeof(Fallback)) as Fallback;

            // if we found the fallback field return it
            if (attr != null)
            {
                return f.GetValue(null);
            }
        }

        // if we can find value by constant name FALLBACK then return that
        FieldInfo fieldInfo = type.GetField("FALLBACK");

        if (fieldInfo != null)
        {
            return fieldInfo.GetValue(null);
        }

        // null means there is no fallback, and the caller turns that into a format error.
        return null;
    }
}


public class DataTable<RowDef> : IEnumerable<RowDef> where RowDef : BaseRow, new() 
{
    private List<RowDef> m_data;
    public List<RowDef> Data
    {
        get { return m_data; }
    }
    public DataTable(string content)
    {
        if (content == null)
        {
            m_data = new List<RowDef>();
            // this is a fallback table and we use no content 
            return;
        }

        // The first CSV row is the header. Its names must match public field names of RowDef
        // exactly.
        var csv = CSV.Parse(content);
        m_data = new List<RowDef>(csv.Count);

        var headers = csv[0];

        for (int lineIndex = 1; lineIndex < csv.Count; lineIndex++)
        {
            var line = csv[lineIndex];
            var data = new RowDef();
            try
            {
                // Loop bounds come from the cell count, capped at the header count, so cells
                // beyond the last header are ignored.
                for (int headerIndex = 0; headerIndex < line.Count && headerIndex < headers.Count; ++headerIndex)
                {
                    var FieldInfo = typeof(RowDef).GetField(headers[headerIndex]);
                    //Skip if we could not find the field and continue with the rest of the data.
                    if (FieldInfo == null)
                    {
                        // Columns with no matching field are ignored, so extra columns in the
                        // sheet are allowed.
                        continue;
                    }

                    // special case for things that can be either int or null (for example, maxCount can be null for infinite amount)
                    if (FieldInfo.FieldType == typeof(int) || (FieldInfo.FieldType == typeof(int?) && line[headerIndex].Length > 0))
                    {
                        int val = 0;
                        if (!int.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        FieldInfo.SetValue(data, val);
                    }
                    else if (FieldInfo.FieldType == typeof(uint) || (FieldInfo.FieldType == typeof(uint?) && line[headerIndex].Length > 0))
                    {
                        uint val = 0;
                        if (!uint.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        FieldInfo.SetValue(data, val);
                    }
                    else if (FieldInfo.FieldType == typeof(long) || (FieldInfo.FieldType == typeof(long?) && line[headerIndex].Length > 0))
                    {
                        long val = 0;
                        if (!long.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        FieldInfo.SetValue(data, val);
                    }
                    else if (FieldInfo.FieldType == typeof(ulong) || (FieldInfo.FieldType == typeof(ulong?) && line[headerIndex].Length > 0))
                    {
                        ulong val = 0;
                        if (!ulong.TryParse(line[headerIndex], out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        FieldInfo.SetValue(data, val);
                    }
                    else if (FieldInfo.FieldType == typeof(float) || (FieldInfo.FieldType == typeof(float?) && line[headerIndex].Length > 0))
                    {
                        float val = 0f;
                        // Parsing uses the invariant culture, so "1.5" is read the same under any
                        // culture setting.
                        if (!float.TryParse(line[headerIndex], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        FieldInfo.SetValue(data, val);
                    }

                    else if (FieldInfo.FieldType == typeof(double) || (FieldInfo.FieldType == typeof(double?) && line[headerIndex].Length > 0))
                    {
                        double val = 0f;
                        if (!double.TryParse(line[headerIndex], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        FieldInfo.SetValue(data, val);
                    }
                    else if (FieldInfo.FieldType == typeof(string) && line[headerIndex].Length > 0)
                    {
                        FieldInfo.SetValue(data, line[headerIndex]);
                    }
                    else if (FieldInfo.FieldType.IsEnum) // for making it easier search all enums
                    {
                        // Enum names are case-sensitive, and a numeric string is checked as a
                        // defined value.
                        if (Enum.IsDefined(FieldInfo.FieldType, line[headerIndex]))
                        {
                            var val = Enum.Parse(FieldInfo.FieldType, line[headerIndex]);
                            FieldInfo.SetValue(data, val);
                        }
                        else
                        {
                            var defaultValue = Fallback.GetFallbackValue(FieldInfo.FieldType);
                            if (defaultValue != null)
                            {
                                FieldInfo.SetValue(data, defaultValue);
                            }
                            else
                            {
                                throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name)
                                    + " and not Fallback was defined");
                            }
                        }
                    }
                    else if (Nullable.GetUnderlyingType(FieldInfo.FieldType) != null && Nullable.GetUnderlyingType(FieldInfo.FieldType).IsEnum) // for making it easier search all enums)
                    {
                        Type enumType = Nullable.GetUnderlyingType(FieldInfo.FieldType);
                        // Unknown or empty text for a nullable enum leaves it null, with no
                        // fallback and no error.
                        if (Enum.IsDefined(enumType, line[headerIndex]))
                        {
                            var val = Enum.Parse(enumType, line[headerIndex]);
                            FieldInfo.SetValue(data, val);
                        }
                    }
                    else if (FieldInfo.FieldType == typeof(string[]))
                    {
                        // Both ';' and newline split lists, so a quoted multi-line cell becomes
                        // one entry per line.
                        var span = new char[] { ';', '\n' };
                        if (line[headerIndex].Length > 0)
                        {
                            var splitStr = line[headerIndex].Split(span);
                            FieldInfo.SetValue(data, splitStr);
                        }
                        else
                        {
                            FieldInfo.SetValue(data, new string[0]);
                        }
                    }
                    else if (FieldInfo.FieldType == typeof(List<float>))
                    {
                        if (line[headerIndex].Length > 0)
                        {
                            var areaSize = line[headerIndex].Split(';');
                            List<float> blocks = new List<float>(areaSize.Length);
                            for (int i = 0; i < areaSize.Length; ++i)
                            {
                                var szsz = areaSize[i];
                                float val;
                                if (!float.TryParse(szsz, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                                {
                                    throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, szsz, "float"));
                                }
                                blocks.Add(val);
                            }
                            FieldInfo.SetValue(data, blocks);
                        }
                        else
                        {
                            FieldInfo.SetValue(data, new List<float>());
                        }
                    }
                    else if (FieldInfo.FieldType == typeof(int[]))
                    {
                        if (line[headerIndex].Length > 0)
                        {
                            var span = line[headerIndex].Split(';');
                            int[] range = new int[span.Length];
                            for (int i = 0; i < span.Length; ++i)
                            {
                                var szsz = span[i];
                                int val;
                                if (!int.TryParse(szsz, out val))
                                {
                                    throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, szsz, "int"));
                                }
                                range[i] = val;
                            }
                            FieldInfo.SetValue(data, range);
                        }
                        else
                        {
                            FieldInfo.SetValue(data, new int[0]);
                        }
                    }
                    else if (FieldInfo.FieldType == typeof(Vector2))
                    {
                        if (line[headerIndex].Length > 0)
                        {
                            var blocks = line[headerIndex].Split(';');
                            Vector2 resulting_vector = new Vector2();
                            // Needs at least two ';' parts. Fewer parts is a format error.
                            if (blocks.Length < 2)
                            {
                                throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                            }
                            for (int i = 0; i < 2; ++i)
                            {
                                var szsz = blocks[i];
                                float val;
                                if (!float.TryParse(szsz, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                                {
                                    throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, szsz, "float"));
                                }
                                if (i == 0)
                                    resulting_vector.x = val;
                                else
                                    resulting_vector.y = val;

                            }
                            FieldInfo.SetValue(data, resulting_vector);
                        }
                        else
                        {
                            FieldInfo.SetValue(data, Vector2.zero);
                        }
                    }
                    else if (FieldInfo.FieldType == typeof(bool) || (FieldInfo.FieldType == typeof(bool?) && line[headerIndex].Length > 0))
                    {
                        // Only -1/0 and TRUE/FALSE are accepted, with -1 meaning true; "1" is
                        // rejected.
                        if (line[headerIndex] != "-1" && line[headerIndex] != "0" && line[headerIndex] != "TRUE" && line[headerIndex] != "FALSE")
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        bool val = ((line[headerIndex] == "-1" || line[headerIndex] == "TRUE") ? true : false);
                        FieldInfo.SetValue(data, val);
                    }
                    else if (FieldInfo.FieldType == typeof(Color) || (FieldInfo.FieldType == typeof(Color?) && line[headerIndex].Length > 0))
                    {
                        Color val = new Color();
                        uint tmpcol = 0;
                        // Color is read as hex text, then converted by FromU32.
                        if (!uint.TryParse(line[headerIndex], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out tmpcol))
                        {
                            throw new System.FormatException(FormatError(headers[headerIndex], lineIndex + 1, line[headerIndex], FieldInfo.FieldType.Name));
                        }
                        val = val.FromU32(tmpcol);
                        FieldInfo.SetValue(data, val);
                    }
                }
                // A row is added only when every cell parsed. On a FormatException the whole row
                // is logged and skipped.
                m_data.Add(data);
            }
            catch (FormatException fe)
            {
                Debug.LogError(fe.Message);
            }
        }

        // PostProcess must be a public static method taking this table. It runs after all rows
        // load.
        MethodInfo postProcessMethod = typeof(RowDef).GetMethod("PostProcess");

        if (postProcessMethod != null)
        {
            postProcessMethod.Invoke(null, new object[] { this });
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return Data.GetEnumerator();
    }

    public IEnumerator<RowDef> GetEnumerator()
    {
        return Data.GetEnumerator();
    }

    private static string FormatError(string column, int row, string value, string type)
    {
        return string.Format("Parsing {0} column \"{1}\" failed on row {2} because \"{3}\" can not be parsed as \"{4}\"", typeof(RowDef).Name, column, row, value, type);
    }
}
