/*
 * Writes short diagnostic summaries of items and inspections to the trace file through
 * TraceFileHelper.Info. Each object is rendered into a multi-line string. An inspection's text
 * ends with one type line per child form. A null argument produces an "is null" line instead of
 * failing.
 */
using System;
using NorreRex.Objects;
using System.Text;

namespace NorreRex.Helpers
{
	public static class ObjectTraceFileHelper
	{
		public static void Info(Inspection inspection)
		{
			TraceFileHelper.Info(GetInspectionMessage(inspection));
		}

		public static void Info(Item item)
		{
			TraceFileHelper.Info(GetItemMessage(item));
		}

		private static string GetItemMessage(Item item)
		{
			StringBuilder message = new StringBuilder();

			if (item != null)
			{
				message.AppendLine($"Asset Type: {item.TypeName}");
				message.AppendLine($"Asset Guid: {item.Guid}");
			}
			else
			{
				message.AppendLine("Asset is null");
			}

			return message.ToString();
		}

		private static string GetInspectionMessage(Inspection inspection)
		{
			StringBuilder message = new StringBuilder();

			if (inspection != null)
			{
				message.AppendLine($"Inspection Type: {inspection.TypeName}");
				message.AppendLine($"Inspection Guid: {inspection.Guid}");
				message.AppendLine($"Asset Guid: {inspection.ParentObjectGuid}");
				// Count, dates and the Guids print in their default string form.
				message.AppendLine($"Number of forms: {inspection.ChildDocuments.Count}");
				message.AppendLine($"Start Date: {inspection.StartDateTime}");
				message.AppendLine($"EndDate: {inspection.EndDateTime}");

				var forms = inspection.ChildDocuments.GetList();
				// The foreach casts each child document to Form. A child of another type would
				// raise InvalidCastException.
				foreach (Form childDocument in forms)
				{
					message.Append(GetFormMessage(childDocument));
				}
			}
			else
			{
				// Unlike the other messages, this line is not followed by a newline.
				message.AppendFormat("Inspection is null");
			}

			return message.ToString();
		}

		private static string GetFormMessage(Form form)
		{
			StringBuilder message = new StringBuilder();

			if (form != null)
			{
				message.AppendLine($"Form Type: {form.TypeName}");
			}
			else
			{
				message.AppendLine("Form is null");
			}

			return message.ToString();
		}
	}
}
