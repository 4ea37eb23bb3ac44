/*
 * Exports the saved forms with the given links and returns the result as a JSON string. The export
 * model is resolved for those links with a new Guid, and its data is loaded. Export documents are
 * then built in format 1 under ExportTempPath, and each document with export rows is stored under
 * the key saved_form_<link>. The "result" key is "success" on completion; any exception instead
 * gives "failure" with a cleaned-up description.
 */
using Allabex.Core.Collections;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainObjects;
using Allabex.Core.Identifiers;
using Allabex.Core.Serialization.Json;
using Allabex.Core.Serialization.Json.JavaScriptObjects;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.EOD.SavedForm;
using Allabex.Svod.DomainObjects.MetaData.EOD;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList;
using Allabex.Svod.Utils.Structures.Report.SavedForm;
using Allabex.Svod.Web.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Allabex.Svod.Web.Services
{
    [System.Web.Services.WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    public class Smeta : Handler
    {
        public string Run(List<int> links)
        {
            try
            {
                var exp = SimpleModelProvider.ResolveModel<SavedFormExportModel>(
                    null,
                    new SavedFormsDictionaryIdentifier { ObjectLinks = links, Guid = Guid.NewGuid() });
                exp.GetData();

                var context = new SavedFormExportModel.SavedFormsExportContext()
                {
                    ExportFormat = 1,
                    SavedForms = links.Select(l => new SavedFormOpenInfo() { SavedFormLink = l }).ToList<ISavedFormInfo>(),
                    Path = Core.Web.Utils.WebPathHelper.ExportTempPath
                };

                var docs = exp.GetExportDocuments(null, context, exp.GetSavedFormsExportData(null, context));

                var result = new JavaScriptObject();
                // The key is taken from the first ExportInfo row, so documents without rows are
                // skipped; for example, link 42 gives "saved_form_42".
                foreach (var doc in docs.Where(doc => doc.ExportInfo.Rows.Count != 0))
                {
                    result.Set($"saved_form_{doc.ExportInfo.Rows[0][@"LINK_SAVED_FORM"]}", doc.ToJson());
                }

                result.Set("result", "success");

                // The interpolation calls the object's ToString to produce the returned text.
                return $"{result}";
            }
            catch (Exception ex)
            {
                var result = new JavaScriptObject();
                result.Set("result", "failure");
                // The exception message is passed through RemoveRestrictedJsonChars before it goes
                // into the JSON reply.
                result.Set("description", PrintUtils.RemoveRestrictedJsonChars(ex.Message));

                return $"{result}";
            }
        }
    }
}
