/*
 * Renders the field lineage panel of the script log analyzer and holds the small setters its
 * controls call. RenderContent reads parseResult.FieldLineage for the header count and the
 * multi-source total, lists the rows returned by GetFieldLineages, and shows a details panel for
 * selectedField when one is set. The filter text box writes fieldFilter through SetSearchText, and
 * the sort dropdown writes fieldSortMode through SetSortOrder. Each event callback targets this
 * component, so the component re-renders after the handler runs and the table is rebuilt from the
 * updated state. The Close button calls ClearSelectedField, which resets selectedField and hides
 * the details panel on the next render.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Models.ScriptLog;
using Ixlalix.UI.Resources.Components;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : ComponentBase, IDisposable
{
	/// <summary>
	/// Sets sortMode from the given value.
	/// </summary>
	private void SetSortMode(string value)
	{
		// sortMode is a separate field from fieldSortMode, which the lineage sort dropdown in
		// RenderContent writes through SetSortOrder, so this setter does not change that dropdown.
		sortMode = value;
	}

	/// <summary>
	/// Clears the statement selection and its text together; it leaves selectedField untouched,
	/// which ClearSelectedField resets separately.
	/// </summary>
	private void ClearSelection2()
	{
		selectedStatement = null;
		selectedText = string.Empty;
	}
	
	/// <summary>
	/// Writes the whole section into the render tree in document order. Every OpenElement must be
	/// matched by a CloseElement in the same nesting order. The integer passed to each call is a
	/// sequence number that Blazor's diffing uses to match positions between renders, so each call
	/// site keeps its own fixed number even inside loops. It dereferences parseResult.FieldLineage
	/// without a null check, so it needs a parse result to exist before it runs.
	/// </summary>
	private void RenderContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(527, "div");
		__builder.AddAttribute(528, "class", "field-lineage-section");
		__builder.OpenElement(529, "div");
		__builder.AddAttribute(530, "class", "section-title");
		__builder.OpenElement(531, "h4");
		__builder.AddContent(532, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_FieldLineage);
		__builder.CloseElement();
		__builder.AddMarkupContent(533, "\n\n             ");
		__builder.OpenElement(534, "span");
		__builder.AddAttribute(535, "class", "field-count");
		// string.Format inserts FieldCount as argument 0 of the localized Text_CountFields
		// pattern.
		__builder.AddContent(536, 
                    string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_CountFields, parseResult.FieldLineage.FieldCount)
                );
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.AddMarkupContent(537, "\n\n             ");
		__builder.OpenElement(538, "div");
		__builder.AddAttribute(539, "class", "filter-bar");
		__builder.OpenElement(540, "div");
		__builder.AddAttribute(541, "class", "filter-group");
		__builder.OpenElement(542, "div");
		__builder.AddAttribute(543, "class", "filter-item");
		__builder.OpenElement(544, "label");
		__builder.AddContent(545, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Filter);
		__builder.CloseElement();
		__builder.AddMarkupContent(546, "\n                     ");
		__builder.OpenElement(547, "input");
		__builder.AddAttribute(548, "type", "text");
		__builder.AddAttribute(549, "placeholder", 
                            Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Placeholder_SearchFields
                        );
		__builder.AddAttribute(550, "class", "filter-input wide");
		__builder.AddAttribute(551, "value", 
                            Microsoft.AspNetCore.Components.BindConverter.FormatValue(
                                fieldFilter
                            )
                        );
		// Binding on onchange means the filter is written only when the browser fires change,
		// typically on blur or Enter, not on each keystroke. CreateBinder passes the new string to
		// SetSearchText.
		__builder.AddAttribute(552, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(
                            this,
                            SetSearchText,
                            fieldFilter
                        )
                    );
		// Tells the renderer that this onchange handler updates the value attribute, so the value
		// the user just typed stays in step with the render tree rather than being treated as a
		// difference.
		__builder.SetUpdatesAttributeName("value");
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.AddMarkupContent(553, "" +
                    "\r\n                    ");
		__builder.OpenElement(554, "div");
		__builder.AddAttribute(555, "class", "filter-item");
		__builder.OpenElement(556, "label");
		__builder.AddContent(557, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Sort);
		__builder.CloseElement();
		__builder.AddMarkupContent(558, "\n                     ");
		__builder.OpenElement(559, "select");
		// The select shows the current fieldSortMode by matching it against the option values
		// below.
		__builder.AddAttribute(560, "value", 
                                Microsoft.AspNetCore.Components.BindConverter.FormatValue(fieldSortMode)
                            );
		// Same binding pattern as the filter box: a change hands the chosen option's value to
		// SetSortOrder.
		__builder.AddAttribute(561, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(
                                this,
                                SetSortOrder,
                                fieldSortMode
                            )
                        );
		__builder.SetUpdatesAttributeName("value");
		__builder.OpenElement(562, "option");
		// The option values are the sort modes GetFieldLineages switches on, so SetSortOrder
		// receives exactly these strings.
		__builder.AddAttribute(563, "value", 
                                "All"
                            );
		__builder.AddContent(564, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Name);
		__builder.CloseElement();
		__builder.AddMarkupContent(565, "\n                             ");
		__builder.OpenElement(566, "option");
		__builder.AddAttribute(567, "value", 
                                "ByLoadCount"
                            );
		__builder.AddContent(568, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Sources);
		__builder.CloseElement();
		__builder.AddMarkupContent(569, "\n                             ");
		__builder.OpenElement(570, "option");
		__builder.AddAttribute(571, "value", "table");
		__builder.AddContent(572, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Table);
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.AddMarkupContent(573, "" +
                    "\r\n                    ");
		__builder.OpenElement(574, "div");
		__builder.AddAttribute(575, "class", "field-stats");
		__builder.OpenElement(576, "span");
		__builder.AddAttribute(577, "class", "field-stat");
		__builder.AddAttribute(578, "title", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Title_MultiSourceFields);
		__builder.AddMarkupContent(579, "<i class=\"fas fa-layer-group\"></i>\r\n                            ");
		// Count() enumerates MultiSourceFields on every render to get the number shown beside the
		// layer icon.
		__builder.AddContent(580, parseResult.FieldLineage.MultiSourceFields.Count());
		__builder.AddContent(581, " ");
		__builder.AddContent(582, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_MultiSource);
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.AddMarkupContent(583, "\n\n             ");
		__builder.OpenElement(584, "div");
		// The expanded modifier is added only when HasNoLogLines() returns false. For example,
		// with log lines present the class becomes "table-container table-container-expanded";
		// otherwise it stays "table-container".
		__builder.AddAttribute(585, "class", "table-container" + (
                        !HasNoLogLines()
                            ? " table-container-expanded"
                            : string.Empty
                    ));
		__builder.OpenElement(586, "table");
		__builder.AddAttribute(587, "class", "field-lineage-table table-header-fixed");
		__builder.OpenElement(588, "thead");
		__builder.OpenElement(589, "tr");
		__builder.OpenElement(590, "th");
		__builder.AddAttribute(591, "class", "column-field");
		__builder.AddContent(592, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Field);
		__builder.CloseElement();
		__builder.AddMarkupContent(593, "\n                                    ");
		__builder.OpenElement(594, "th");
		__builder.AddAttribute(595, "class", "column-source");
		__builder.AddContent(596, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Sources);
		__builder.CloseElement();
		__builder.AddMarkupContent(597, "\n                                    ");
		__builder.OpenElement(598, "th");
		__builder.AddAttribute(599, "class", "column-tables");
		__builder.AddContent(600, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Tables);
		__builder.CloseElement();
		__builder.AddMarkupContent(601, "\n                                    ");
		__builder.OpenElement(602, "th");
		__builder.AddAttribute(603, "class", "column-sourcetype");
		__builder.AddContent(604, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_SourceTypes);
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.AddMarkupContent(605, "\n                     ");
		__builder.OpenElement(606, "tbody");
		// GetFieldLineages is called afresh on every render, so the rows reflect whatever state it
		// reads at that moment.
		foreach (FieldLineage field in GetFieldLineages())
		{
			__builder.OpenElement(607, "tr");
			// Joins two optional parts with a space. A multi-source field that is also
			// selectedField gets "multi-source-field selected", while a plain unselected one gets
			// just " ". The comparison with selectedField uses ==.
			__builder.AddAttribute(608, "class", (field.HasMultipleSources ? "multi-source-field" : string.Empty) + " " + (field == selectedField ? "selected" : string.Empty));
			// The lambda captures the loop variable. A foreach variable is fresh for each
			// iteration, so every row's click passes its own field to SelectField rather than the
			// last one.
			__builder.AddAttribute(609, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                        () => SelectField(field)
                                    ));
			__builder.OpenElement(610, "td");
			__builder.AddAttribute(611, "class", "column-field");
			// The warning icon and its tooltip precede the name only when HasMultipleSources is
			// true.
			if (field.HasMultipleSources)
			{
				__builder.OpenElement(612, "span");
				__builder.AddAttribute(613, "class", "fas fa-exclamation-triangle");
				__builder.AddAttribute(614, "title", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Title_LoadedFromMultipleSources);
				__builder.AddMarkupContent(615, "\r\n                                                            ");
				__builder.CloseElement();
			}
			__builder.AddContent(616, field.FieldName);
			__builder.CloseElement();
			__builder.AddMarkupContent(617, "\n                                            ");
			__builder.OpenElement(618, "td");
			__builder.AddAttribute(619, "class", "column-source");
			__builder.AddContent(620, field.LoadCount);
			__builder.CloseElement();
			__builder.AddMarkupContent(621, "\n                                            ");
			__builder.OpenElement(622, "td");
			__builder.AddAttribute(623, "class", "column-tables");
			// At most three table names are listed, comma separated, and the next line appends "
			// ... " when there are more. For example, tables A, B, C, D render as "A, B, C ... ",
			// while exactly three render with no suffix.
			__builder.AddContent(624, string.Join(", ", field.Tables.Take(3)));
			__builder.AddContent(625, field.Tables.Count() > 3
                                                    ? " ... "
                                                    : string.Empty);
			__builder.CloseElement();
			__builder.AddMarkupContent(626, "\n                                            ");
			__builder.OpenElement(627, "td");
			__builder.AddAttribute(628, "class", "column-sourcetype");
			// Badges show at most three distinct SourceType values; duplicates among a field's
			// sources collapse to one badge.
			foreach (var sourceType in field.Sources.Select(s =>
                            s.SourceType).Distinct().Take(
                            3))
			{
				__builder.OpenElement(629, "span");
				// The class is "source-type-badge" with GetSourceDisplayName's result appended
				// directly, with no separator added here.
				__builder.AddAttribute(630, "class", "source-type-badge" + GetSourceDisplayName(sourceType));
				__builder.AddContent(631, sourceType);
				__builder.CloseElement();
			}
			__builder.CloseElement();
			__builder.CloseElement();
		}
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
		// The details panel exists only while selectedField is non-null. Row clicks call
		// SelectField, and the Close button below clears selectedField again.
		if (selectedField != null)
		{
			__builder.OpenElement(632, "div");
			__builder.AddAttribute(633, "class", "field-lineage-details");
			__builder.OpenElement(634, "h4");
			__builder.AddContent(635, string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_FieldLineageFor, selectedField.FieldName));
			__builder.CloseElement();
			__builder.AddMarkupContent(636, "\n\n             ");
			__builder.OpenElement(637, "div");
			__builder.AddAttribute(638, "class", "details-body");
			__builder.OpenElement(639, "div");
			__builder.AddAttribute(640, "class", "field-summary");
			__builder.OpenElement(641, "span");
			// Text_LoadedTimes receives LoadCount as its single format argument.
			__builder.AddContent(642, string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_LoadedTimes, selectedField.LoadCount));
			__builder.CloseElement();
			__builder.AddMarkupContent(643, "\n                     ");
			__builder.OpenElement(644, "span");
			__builder.AddContent(645, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_TablesColon);
			__builder.AddContent(646, " ");
			// Unlike the table row, the details list every table with no three-item limit.
			__builder.AddContent(647, string.Join(", ", selectedField.Tables));
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(648, "" +
                    "\r\n                    ");
			__builder.OpenElement(649, "div");
			__builder.AddAttribute(650, "class", "sources-list");
			__builder.OpenElement(651, "h5");
			__builder.AddContent(652, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Sources);
			__builder.CloseElement();
			// One block per entry in selectedField.Sources, in the order that collection yields
			// them.
			foreach (var source in selectedField.Sources)
			{
				__builder.OpenElement(653, "div");
				__builder.AddAttribute(654, "class", "source-item");
				__builder.OpenElement(655, "div");
				__builder.AddAttribute(656, "class", "source-header");
				__builder.OpenElement(657, "span");
				__builder.AddAttribute(658, "class", "source-type-badge" + GetSourceDisplayName(source.SourceType));
				__builder.AddContent(659, source.SourceType);
				__builder.CloseElement();
				__builder.AddMarkupContent(660, "\n                                            ");
				__builder.OpenElement(661, "span");
				__builder.AddAttribute(662, "class", "statement-type");
				__builder.AddContent(663, source.StatementType);
				__builder.CloseElement();
				// A null or empty TableName omits the table-name span entirely.
				if (!string.IsNullOrEmpty(source.TableName))
				{
					__builder.OpenElement(664, "span");
					__builder.AddAttribute(665, "class", "table-name");
					__builder.AddMarkupContent(666, "\r\n                                                    <i class=\"fas fa-table\"></i>\r\n                                                    ");
					__builder.AddContent(667, source.TableName);
					__builder.CloseElement();
				}
				__builder.CloseElement();
				// The expression preview appears only when HasExpression is true.
				if (source.HasExpression)
				{
					__builder.OpenElement(668, "div");
					__builder.AddAttribute(669, "class", "expression-preview");
					__builder.OpenElement(670, "code");
					__builder.AddContent(671, source.Expression);
					__builder.CloseElement();
					__builder.CloseElement();
				}
				__builder.OpenElement(672, "div");
				__builder.AddAttribute(673, "class", "source-meta");
				__builder.OpenElement(674, "span");
				__builder.AddAttribute(675, "class", "line-number");
				__builder.AddContent(676, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Line);
				__builder.AddContent(677, " ");
				__builder.AddContent(678, source.ScriptLineNumber);
				__builder.CloseElement();
				// Null or empty paths skip the span. Otherwise TruncatePath shortens the text with
				// a limit of 50, and the title attribute keeps the full path as a tooltip.
				if (!string.IsNullOrEmpty(source.SourcePath))
				{
					__builder.OpenElement(679, "span");
					__builder.AddAttribute(680, "class", "source-path");
					__builder.AddAttribute(681, "title", source.SourcePath);
					__builder.AddContent(682, TruncatePath(source.SourcePath, 50));
					__builder.CloseElement();
				}
				// Only wildcard loads get the badge; its label is a fixed "Wildcard" while its
				// tooltip is localized.
				if (source.IsWildcardLoad)
				{
					__builder.OpenElement(683, "span");
					__builder.AddAttribute(684, "class", "wildcard-badge");
					__builder.AddAttribute(685, "title", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Title_WildcardLoad);
					__builder.AddContent(686, "Wildcard");
					__builder.CloseElement();
				}
				__builder.OpenElement(687, "span");
				__builder.AddAttribute(688, "class", "source-duration");
				// FormatDuration turns each source's Duration into the displayed text.
				__builder.AddContent(689, FormatDuration(source.Duration));
				__builder.CloseElement();
				__builder.CloseElement();
				__builder.CloseElement();
			}
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(690, "\n\n             ");
			__builder.OpenElement(691, "button");
			__builder.AddAttribute(692, "class", "btn btn-secondary");
			// Close calls ClearSelectedField. Because the callback targets this component, it
			// re-renders, and the selectedField check above then drops the panel.
			__builder.AddAttribute(693, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClearSelectedField));
			__builder.AddContent(694, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Button_Close);
			__builder.CloseElement();
			__builder.CloseElement();
		}
	}

	/// <summary>
	/// Called by the text box binder; the new filter takes effect on the re-render that follows the
	/// change event.
	/// </summary>
	private void SetSearchText(string value)
	{
		fieldFilter = value;
	}

	/// <summary>
	/// Receives the chosen option's value from the select binder and stores it unchanged as
	/// fieldSortMode.
	/// </summary>
	private void SetSortOrder(string value)
	{
		fieldSortMode = value;
	}

	/// <summary>
	/// Clearing selectedField hides the details panel and removes the selected class from every row
	/// on the next render.
	/// </summary>
	private void ClearSelectedField()
	{
		selectedField = null;
	}
}
