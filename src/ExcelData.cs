/*
 * Parses the game's table text into arrays and lookup dictionaries. The array helpers split a cell
 * on ';' between rows or items and on the apostrophe between values in a row, then parse ints or
 * floats or keep strings. A table load runs LoadExcelFormCSV, which reads a Resources text asset.
 * ExplainString then walks the table's name row, type row, default row and data rows.
 * ExplainDictionary finally pivots the columns into per-ID lookups. ExplainString also rebuilds
 * the shared static m_hasType, so it holds only the types of the table parsed last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ExcelData
{
    /// <summary>
    /// Keyed by column name; a column whose type text matches none of the known forms gets no
    /// entry.
    /// </summary>
    public static Dictionary<string, Type> m_hasType = new Dictionary<string, Type>();
    
    /// <summary>
    /// Every cell must parse as an int, so the input must not end with ';' or hold empty values.
    /// Example: "1'50'2'4;3'20'1'1" gives [[1,50,2,4],[3,20,1,1]] and length 2.
    /// </summary>
    public static int[][] ToArrayInt2(string data, out int length)
    {
        string[] rows = data.Split(';');
        int[][] arr = new int[rows.Length][];
        length = arr.Length;
        for (int i = 0; i < arr.Length; i++)
        {
            string[] cells = rows[i].Split('\'');
            arr[i] = new int[cells.Length];
            for (int j = 0; j < arr[i].Length; j++)
            {
                Debug.Log("str2="+cells[j]);
                arr[i][j] = int.Parse(cells[j]);
            }
        }
        return arr;
    }

    /// <summary>
    /// Only an empty first item becomes 0, so "" yields [0] and "5;10" yields [5,10]; any other
    /// empty item makes int.Parse throw.
    /// </summary>
    public static int[] ToArrayInt1(string data)
    {
        string[] items = data.Split(';');
        int[] arr = new int[items.Length];
        if (items[0] == string.Empty)
        {
            items[0] = "0";
        }
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = int.Parse(items[i]);
        }
        return arr;
    }

    public static float[][] ToArrayFloat2(string data)
    {
        string[] rows = data.Split(';');
        // The segment after the last ';' is never parsed, so the input is expected to end with
        // ';': "1.5'2;3'4;" gives [[1.5,2],[3,4]].
        float[][] arr = new float[rows.Length - 1][];
        for (int i = 0; i < arr.Length; i++)
        {
            string[] cells = rows[i].Split('\'');
            arr[i] = new float[cells.Length];
            for (int j = 0; j < arr[i].Length; j++)
            {
                arr[i][j] = float.Parse(cells[j]);
            }
        }
        return arr;
    }

    public static float[] ToArrayFloat1(string data)
    {
        string[] items = data.Split(';');
        // Same trailing-';' rule: "1.5;2;" gives [1.5,2], and "" gives an empty array.
        float[] arr = new float[items.Length - 1];
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = float.Parse(items[i]);
        }
        return arr;
    }

    public static string[] ToArrayString1(string data)
    {
        string[] items = data.Split(';');
        // Drops the segment after the last ';', so "a;b;" gives [a,b] while "a;b" gives only [a].
        string[] arr = new string[items.Length - 1];
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = items[i];
        }
        return arr;
    }

    public static string[][] ToArrayString2(string data)
    {
        int length;
        return ToArrayString2(data, out length);
    }

    /// <summary>
    /// Unlike the one-dimensional string helper, this keeps every segment: "a'b;c" gives
    /// [[a,b],[c]], and "a;" gives two rows, the second holding one empty string.
    /// </summary>
    public static string[][] ToArrayString2(string data, out int length)
    {
        string[] rows = data.Split(';');
        string[][] arr = new string[rows.Length][];
        length = arr.Length;
        for (int i = 0; i < arr.Length; i++)
        {
            string[] cells = rows[i].Split('\'');
            arr[i] = new string[cells.Length];   
            for (int j = 0; j < arr[i].Length; j++)
            {
                arr[i][j] = cells[j];
            }
        }
        return arr;
    }

    #region 读Excel
    //读取Excel

    public static void LoadExcelFormCSV(string address, out Dictionary<string, Dictionary<string, string>> DicContent)
    {

           
 
        // The CSV is loaded from Resources/TorteMex/<address>. A missing file makes asset null,
        // and reading .text then throws.
        TextAsset asset = Resources.Load("TorteMex/" + address) as TextAsset;

        string csvText = asset.text;

        Dictionary<string, string[]> content = new Dictionary<string, string[]>();

        ExplainString(address, csvText, content, out DicContent);
    }

    /// <summary>
    /// The text after the last '\n' is ignored, so the CSV should end with a newline. Example: a
    /// name row, a type row, a default row, two data rows and a final newline split into 6 pieces.
    /// That makes iLength 5, and each column array holds 5 - 3 = 2 values.
    /// </summary>
    public static void ExplainString(string address, string csvText, Dictionary<string, string[]> content, out Dictionary<string, Dictionary<string, string>> DicContent)
    {
        //这样只能保证我在转表格的时候为当前对象赋值，因为它被写成了静态类型的了
         m_hasType = new Dictionary<string, Type>();
        content = new Dictionary<string, string[]>();

        Dictionary<string, string> defaultTable = new Dictionary<string, string>();
        string[] lines = csvText.Split('\n');

        int iLength = lines.Length - 1;

        int fieldCount = lines[0].Split(',').Length;
        string[] fieldArr = new string[fieldCount];

        for (int i = 0; i < iLength; i++)//字段类型
        {
            // Cells are split on every comma, with no quote handling. An exception on one cell,
            // such as a row shorter than the name row, is caught inside the loop, so that cell
            // stays unset and parsing goes on.
            string[] strArr = lines[i].Split(',');
            for (int j = 0; j < fieldCount; j++)
            {
                try//读取的时候删除两边的 " 
                {
                    // Trim also removes the '\r' left by CRLF line endings, since lines are split
                    // on '\n' only.
                    string cell = strArr[j].Trim();

                    if (i == 0)
                    {
                        fieldArr[j] = cell;
                        content[fieldArr[j]] = new string[iLength - 3];
                    }
                    if (i == 1)
                    {
                        // The array forms are tested before plain int and float because their text
                        // also contains "int" or "float". In the reverse order an array column
                        // would get a scalar type.
                        if (cell.IndexOf("array[int]") != -1)
                        {
                            
                            m_hasType[fieldArr[j]] = typeof(int[]);
                        }
                        else if (cell.IndexOf("array[float]") != -1)
                        {
                            m_hasType[fieldArr[j]] = typeof(float[]);
                        }
                        else if (cell.IndexOf("array[vector2[int'int]]") != -1)
                        {
                            m_hasType[fieldArr[j]] = typeof(int[][]);
                        }
                        else if (cell.IndexOf("int") != -1)
                        {
                            m_hasType[fieldArr[j]] = typeof(int);
                        }
                        else if (cell.IndexOf("float") != -1)
                        {
                            m_hasType[fieldArr[j]] = typeof(float);
                        }
                        else if (cell.IndexOf("string") != -1)
                        {
                            m_hasType[fieldArr[j]] = typeof(string);
                        }
                    }
                    else if (i == 2)
                    {
                        defaultTable[fieldArr[j]] = cell;
                    }
                    else if (i >= 3)
                    {
                        // Undoes the cell escapes: the sequence ""'"" becomes a comma and ""n"" a
                        // newline, so commas and line breaks can sit inside a cell.
                        cell = cell.Replace("\"\"'\"\"", ",");
                        cell = cell.Replace("\"\"n\"\"", "\n");
                        // Strips one double quote at each end, except that a leading quote stays
                        // when the cell begins with "pic.
                        if (cell.IndexOf("\"") == 0 && cell.IndexOf("\"pic") != 0)
                        {
                            cell = cell.Remove(0, 1);
                        }
                        if (cell.Length > 0 && cell.LastIndexOf("\"") == cell.Length - 1)
                        {
                            cell = cell.Remove(cell.Length - 1, 1);
                        }
                        content[fieldArr[j]][i - 3] = cell;

                        // Only empty int and float cells fall back to the column's default-row
                        // value; empty string and array cells stay empty.
                        if (cell == string.Empty)
                        {
                            if (m_hasType[fieldArr[j]] == typeof(int) ||
                                m_hasType[fieldArr[j]] == typeof(float))
                            {
                                content[fieldArr[j]][i - 3] = defaultTable[fieldArr[j]];
                            }
                        }
                    }

                }
                catch (Exception e)
                { }
            }
        }

        ExplainDictionary(content, out DicContent);

          
    }


    /// <summary>
    /// Uses the "ID" column's values as row keys, so a table without an ID column throws. Example:
    /// ID = [1001, 1002] and Name = [a, b] give DicContent["Name"]["1002"] = "b". A repeated ID
    /// keeps the later row's value.
    /// </summary>
    public static void ExplainDictionary(Dictionary<string,string[]> content, out Dictionary<string, Dictionary<string,string>> DicContent)
    {

        DicContent = new Dictionary<string, Dictionary<string,string>>();

        Dictionary<string, string[]>.KeyCollection keyCol = content.Keys;
        foreach (string s in keyCol)
        {
            Dictionary<string, string> column = new Dictionary<string, string>();
            string[] cells = content[s];
            for (int i = 0; i < cells.Length;i++ )
            {
                column[content["ID"][i]] = cells[i];
            }
            DicContent[s] = column;
        }

    }
    #endregion
}
