/*
 * Per-flag user state keyed by a flag id: resolved and hidden markers, the change results applied
 * and the status notes.
 */
using Ixlalix.Shared.AppPatch.Changes;
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Extended
{
    public class AnalysisFlagState
    {
        public int FlagId { get; set; }
        public bool Resolved { get; set; }
        public bool Hidden { get; set; }
        public List<ChangeResult> ChangeResults { get; set; }
        public List<FlagStatusNote> StatusNotes { get; set; }
    }
}
