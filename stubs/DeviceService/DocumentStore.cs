// Part of the device service stand-in (see Program.cs): what the terminal sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ObmeMex.DAL;
using ObmeMex.Dtos.Service;

namespace ObmeMex.DeviceService
{
    /// <summary>
    /// The received folder: every document the terminal sends is kept there as &lt;kind&gt;-NNNN.xml, with a line in
    /// journal.txt, and answered from the data: an external code (the document's own, or a new one), a code per line
    /// ("row_id:&lt;id&gt;"), validations (no header or no lines: error; goods the data doesn't know: warning).
    /// Labels to print go to labels-NNNN.txt, a pay check gets its number, and trusted acceptance posts the data's
    /// income with that barcode (accepted-income-&lt;id&gt;.xml, once).
    /// </summary>
    public class DocumentStore
    {
        private const int Useful = 0, Warning = 1, Error = 2;

        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        /// <summary>Per document kind: header table, line table, prefix of new external codes.</summary>
        private static readonly Dictionary<string, string[]> Documents = new Dictionary<string, string[]>
            {
                { DeviceRequest.Income, new[] { "income", "incomeItem", "ПР" } },
                { DeviceRequest.Outgo, new[] { "outgo", "outgoItem", "РН" } },
                { DeviceRequest.Order, new[] { "orders", "orderItem", "ЗК" } },
                { DeviceRequest.Inventory, new[] { "inventory", "inventoryItem", "ИНВ" } }
            };

        private readonly string _directory;
        private readonly DataFolder _data;
        private readonly FileBuilder _files;
        private readonly object _sync = new object();

        public DocumentStore(string directory, DataFolder data, FileBuilder files)
        {
            if (directory == null) throw new ArgumentNullException("directory");
            if (data == null) throw new ArgumentNullException("data");
            if (files == null) throw new ArgumentNullException("files");
            _directory = directory;
            _data = data;
            _files = files;
        }

        /// <summary>Keeps the uploaded document and answers it.</summary>
        public DocumentResultDto Save(DeviceRequest request, string uploadedFullFileName)
        {
            lock (_sync)
            {
                Directory.CreateDirectory(_directory);
                var kind = request.Kind ?? "document";
                var number = Directory.GetFiles(_directory, kind + "-*.xml").Length + 1;
                var fileName = string.Format(CultureInfo.InvariantCulture, "{0}-{1:0000}.xml", kind, number);
                File.Copy(uploadedFullFileName, Path.Combine(_directory, fileName));

                DocumentResultDto result;
                DataDocument document = null;
                try
                {
                    using (var stream = File.OpenRead(uploadedFullFileName))
                        document = DataDocument.Load(stream);
                }
                catch (Exception ex)
                {
                    result = NewResult(null);
                    result.Validations.Add(Validation(Error, "Документ не читается.", ex.Message));
                    Journal(request, fileName, result);
                    return result;
                }

                if (kind == DeviceRequest.BadLabels)
                    result = Labels(document, number);
                else if (kind == DeviceRequest.PayCheck)
                    result = PayCheck(document, number);
                else if (Documents.ContainsKey(kind))
                    result = Document(Documents[kind], document, number);
                else
                {
                    result = NewResult(null);
                    result.Validations.Add(Validation(Error, string.Format("Неизвестный вид документа '{0}'.", kind), null));
                }
                Journal(request, fileName, result);
                return result;
            }
        }

        /// <summary>Trusted acceptance: posts the data's income with that barcode.</summary>
        public DocumentResultDto AcceptByBarcode(DeviceRequest request)
        {
            lock (_sync)
            {
                var incomes = _files.Documents(new DeviceRequest { Kind = DeviceRequest.Income, DivisionCode = request.DivisionCode });
                var income = incomes["income"].FirstOrDefault(r => DataFolder.Text(r, "barcode") == request.Barcode);
                if (income == null)
                {
                    var notFound = NewResult(null);
                    notFound.Validations.Add(Validation(Error, string.Format("Документ со штрих-кодом {0} не найден.", request.Barcode), null));
                    Journal(request, null, notFound);
                    return notFound;
                }

                var id = DataFolder.Text(income, "id");
                var title = string.Format(CultureInfo.InvariantCulture, "Приход № {0} от {1:dd.MM.yyyy}",
                    DataFolder.Text(income, "number"), DataFolder.Date(income, "date"));
                var result = NewResult(DataFolder.Text(income, "extCode") ?? "ПР-" + id);
                var fileName = string.Format("accepted-income-{0}.xml", id);
                var fullFileName = Path.Combine(_directory, fileName);
                if (File.Exists(fullFileName))
                {
                    result.Validations.Add(Validation(Warning, title + " уже проведён.", null));
                    Journal(request, null, result);
                    return result;
                }

                var items = incomes["incomeItem"].Where(r => DataFolder.Text(r, "incomeId") == id).ToList();
                if (items.Count == 0)
                {
                    result.Validations.Add(Validation(Error, title + ": в документе нет строк.", null));
                    Journal(request, null, result);
                    return result;
                }

                foreach (var item in items.Where(i => !IsKnownGoods(i)))
                    result.Validations.Add(Validation(Warning, "Товар не найден в справочнике.",
                        DataFolder.Text(item, "assortmentName") ?? DataFolder.Text(item, "assortmentId")));

                Directory.CreateDirectory(_directory);
                using (var stream = File.Create(fullFileName))
                using (var writer = new DataWriter(stream, "income", null))
                {
                    writer.Param("action", "SaveAccept");
                    writer.Param("barcode", request.Barcode);
                    writer.WriteRows("income", new[] { Values(income) });
                    writer.WriteRows("incomeItem", items.Select(i =>
                        {
                            var values = Values(i).ToList();
                            values.Add(new KeyValuePair<string, object>("qtyFact", DataFolder.Text(i, "qtyNeed")));
                            return (IEnumerable<KeyValuePair<string, object>>)values;
                        }));
                }
                result.Validations.Add(Validation(Useful, title + " проведён.", DataFolder.Text(income, "contractorName")));
                Journal(request, fileName, result);
                return result;
            }
        }

        private DocumentResultDto Document(string[] tables, DataDocument document, int number)
        {
            var header = document.GetRows(tables[0]).FirstOrDefault();
            var items = document.GetRows(tables[1]);
            var ownCode = header != null ? DataFolder.Text(header, "extCode") : null;
            var result = NewResult(ownCode ?? string.Format(CultureInfo.InvariantCulture, "{0}-{1:0000}", tables[2], number));

            if (header == null)
                result.Validations.Add(Validation(Error, "В документе нет шапки.", null));
            if (items.Count == 0)
                result.Validations.Add(Validation(Error, "В документе нет строк.", null));

            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (!IsKnownGoods(item))
                    result.Validations.Add(Validation(Warning, "Товар не найден в справочнике.",
                        DataFolder.Text(item, "assortmentName") ?? DataFolder.Text(item, "assortmentExtCode")));
                var id = DataFolder.Text(item, "id");
                if (id != null)
                    result.Params["row_id:" + id] = DataFolder.Text(item, "extCode") ??
                        string.Format(CultureInfo.InvariantCulture, "{0}/{1}", result.ExternalCode, i + 1);
            }
            return result;
        }

        private DocumentResultDto Labels(DataDocument document, int number)
        {
            var result = NewResult(string.Format(CultureInfo.InvariantCulture, "ЦН-{0:0000}", number));
            var goods = _data.Rows("assortment");
            var lines = new List<string> { "# " + string.Join(" ", document.Params.Select(p => p.Key + "=" + p.Value).ToArray()), "code;name;price" };
            foreach (var row in document.TableNames.SelectMany(document.GetRows))
            {
                var id = DataFolder.Text(row, "assortmentId");
                var code = DataFolder.Text(row, "assortmentExtCode");
                var known = goods.FirstOrDefault(g => (code != null && DataFolder.Text(g, "extCode") == code) ||
                                                      (code == null && id != null && DataFolder.Text(g, "id") == id));
                if (known == null)
                {
                    result.Validations.Add(Validation(Warning, "Товар не найден в справочнике.", DataFolder.Text(row, "assortmentName") ?? code ?? id));
                    continue;
                }
                lines.Add(string.Join(";", new[] { DataFolder.Text(known, "extCode"), DataFolder.Text(known, "name"), DataFolder.Text(known, "price") }));
            }
            if (lines.Count == 2)
                result.Validations.Add(Validation(Warning, "Нет ценников для печати.", null));
            else
                File.WriteAllLines(Path.Combine(_directory, string.Format(CultureInfo.InvariantCulture, "labels-{0:0000}.txt", number)), lines, Utf8);
            return result;
        }

        private static DocumentResultDto PayCheck(DataDocument document, int number)
        {
            var result = NewResult(number.ToString(CultureInfo.InvariantCulture));
            if (!document.TableNames.Any(t => document.GetRows(t).Count > 0))
                result.Validations.Add(Validation(Error, "Чек пуст.", null));
            else
                result.Params["number"] = number.ToString(CultureInfo.InvariantCulture);
            return result;
        }

        /// <summary>Whether the goods data holds the line's goods (by code, else by id); a line naming neither passes.</summary>
        private bool IsKnownGoods(IDictionary<string, string> line)
        {
            var code = DataFolder.Text(line, "assortmentExtCode");
            var id = DataFolder.Text(line, "assortmentId");
            if (code == null && id == null)
                return true;
            return _data.Rows("assortment").Any(g => code != null ? DataFolder.Text(g, "extCode") == code : DataFolder.Text(g, "id") == id);
        }

        private void Journal(DeviceRequest request, string fileName, DocumentResultDto result)
        {
            Directory.CreateDirectory(_directory);
            var line = string.Join(";", new[]
                {
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), request.DeviceId, request.DivisionCode,
                    request.Kind, request.Action, request.Barcode, fileName, result.ExternalCode,
                    request.Params == null ? null : string.Join(",", request.Params.Select(p => p.Key + "=" + p.Value).ToArray()),
                    string.Join(" | ", result.Validations.Select(v => v.Text).ToArray())
                });
            File.AppendAllText(Path.Combine(_directory, "journal.txt"), line + Environment.NewLine, Utf8);
            Console.WriteLine("received: {0}", line);
        }

        private static IEnumerable<KeyValuePair<string, object>> Values(IDictionary<string, string> row)
        {
            return row.Where(c => c.Key != "division").Select(c => new KeyValuePair<string, object>(c.Key, c.Value));
        }

        private static DocumentResultDto NewResult(string externalCode)
        {
            return new DocumentResultDto
                       {
                           ExternalCode = externalCode,
                           Validations = new List<ValidationDto>(),
                           Params = new Dictionary<string, string>()
                       };
        }

        private static ValidationDto Validation(int level, string text, string note)
        {
            return new ValidationDto { Level = level, Text = text, Note = note };
        }
    }
}
