/*
 * Renders a card for one app-open record: a first element shows the record's progress type, one of
 * two texts chosen by NoData, the open time and the formatted duration, and a container then lists
 * every progress step. Each step row shows its name, timestamp and duration, plus a bar whose
 * width is that step's duration as a whole-number percentage of the longest step. Nothing is
 * rendered while OpenData is null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Model.Apps;
using System;
using System.Linq;



namespace Ixlalix.UI.Components
{
    public class AppOpenDetailCard : ComponentBase
    {
        

        [Parameter]
        public AppOpenProgressData OpenData { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning before any builder call leaves the component empty, and keeps the property
            // reads below from running on a null record.
            if (OpenData == null)
            {
                return;
            }

            // Sequence numbers are fixed literals tied to source position, as Blazor's render-tree
            // diffing expects, so the ones inside the loop repeat on every iteration.
            builder.OpenElement(0, StringTable.bhg(-874726976));
            builder.AddAttribute(1, StringTable.bhg(-874726982), StringTable.bhg(-874730465));
            builder.AddContent(2, (object)OpenData.AppOpenProgressType);
            builder.AddContent(3, StringTable.bhg(-874712809));
            builder.AddContent(4, OpenData.NoData ? StringTable.bhg(-874712844) : StringTable.bhg(-874712831));
            builder.AddContent(5, StringTable.bhg(-874712854));
            builder.AddContent(6, (object)OpenData.AppOpenTime);
            builder.AddContent(7, StringTable.bhg(-874712867));
            builder.AddContent(8, OpenData.AppOpenDuration.ToString(StringTable.bhg(-874738428)));
            builder.AddContent(9, StringTable.bhg(-874731101));
            builder.CloseElement();

            builder.AddMarkupContent(10, StringTable.bhg(-874729517));

            builder.OpenElement(11, StringTable.bhg(-874729285));
            builder.AddAttribute(12, StringTable.bhg(-874726982), StringTable.bhg(-874738181));
            builder.AddMarkupContent(13, StringTable.bhg(-874712881));
            builder.OpenElement(14, StringTable.bhg(-874729472));

            // When ProgressMessages is empty the loop body never runs, so the list closes empty
            // and GetMaxStep is never called.
            foreach (AppOpenProgressStep step in OpenData.ProgressMessages)
            {
                builder.OpenElement(15, StringTable.bhg(-874728460));

                builder.OpenElement(16, StringTable.bhg(-874728467));
                builder.AddContent(17, step.ProgressStep);
                builder.CloseElement();
                builder.AddMarkupContent(18, StringTable.bhg(-874729153));

                builder.OpenElement(19, StringTable.bhg(-874728467));
                builder.AddContent(20, step.StepTimestamp);
                builder.CloseElement();
                builder.AddMarkupContent(21, StringTable.bhg(-874729153));

                builder.OpenElement(22, StringTable.bhg(-874728467));
                builder.AddAttribute(23, StringTable.bhg(-874726982), StringTable.bhg(-874729976));
                builder.AddContent(24, (object)step.StepDuration);
                builder.AddContent(25, StringTable.bhg(-874713014));
                builder.CloseElement();
                builder.AddMarkupContent(26, StringTable.bhg(-874729153));

                builder.OpenElement(27, StringTable.bhg(-874728467));
                builder.AddAttribute(28, StringTable.bhg(-874713028), StringTable.bhg(-874727776));
                builder.OpenElement(29, StringTable.bhg(-874726976));
                builder.AddAttribute(30, StringTable.bhg(-874726982), StringTable.bhg(-874713040));
                // The divisor is one hundredth of the largest step duration, so the quotient is
                // this step's percentage of the largest. For example, durations 100 and 400 give a
                // divisor of 4, so the widths are 25 and 100. The divisor is recomputed for each
                // step.
                string barWidth = Math.Floor((double)(step.StepDuration / GetMaxStep(OpenData))).ToString();
                builder.AddAttribute(31, StringTable.bhg(-874733306), StringTable.bhg(-874713053) + barWidth + StringTable.bhg(-874713072));
                builder.AddMarkupContent(32, StringTable.bhg(-874712075));
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }

            // Closes the inner list opened at sequence 14, then the outer container from sequence
            // 11.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Max throws on an empty sequence, but this method is only called from inside the step
        /// loop, so at least one step exists whenever it runs.
        /// </summary>
        private float GetMaxStep(AppOpenProgressData a)
        {
            return (float)a.ProgressMessages.Select(x => x.StepDuration).Max() / 100;  
            
        }

    }
}
