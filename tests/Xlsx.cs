/*
 * Builds a one-sheet .xlsx in memory for tests: a zip holding fixed package parts plus a worksheet
 * generated from rows, where each inner array becomes a row and each cell gets a letter-and-number
 * address.
 */
using System.IO.Compression;
using System.Security;

namespace Rinds.Tests;

/// Writes a one-sheet .xlsx workbook: numbers as numbers, other cells as inline strings.
public static class Xlsx
{
    public static byte[] Sheet(params object[][] rows)
    {
        const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        using var ms = new MemoryStream();
        // leaveOpen is true so ms stays usable after the archive is disposed; disposal at the end
        // of this block writes the zip's central directory, which is why ToArray comes afterwards.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            // Each writer is disposed before the next CreateEntry, since Create mode allows only
            // one open entry at a time.
            void Add(string name, string xml)
            {
                using var w = new StreamWriter(zip.CreateEntry(name).Open());
                w.Write(xml);
            }
            Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{Rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"{Rel}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{Rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Column letters are 'A' + c, so only the first 26 columns map to A–Z; e.g. row index
            // 0, cell index 2 gives r="C1". Only int and decimal become numeric cells.
            var data = rows.Select((row, r) => $"<row r=\"{r + 1}\">" + string.Concat(row.Select((cell, c) =>
                cell is int or decimal ? $"<c r=\"{(char)('A' + c)}{r + 1}\"><v>{cell}</v></c>"
                                       : $"<c r=\"{(char)('A' + c)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(cell.ToString())}</t></is></c>")) + "</row>");
            Add("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + string.Concat(data) + "</sheetData></worksheet>");
        }
        return ms.ToArray();
    }
}
