using System;
using System.Collections.Generic;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.DocGenerator;
using Ixlalix.Service.Helpers;
using Ixlalix.Service.Services.Communication;
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.ViewModels;
namespace Ixlalix.Service.Services
{
    /// <summary>
    /// Service for retrieving data structures related to user-interface display of metamodel etc.
    /// e.g. for grid with master items visualizations, a tree view structure with measures and dimensions, etc.
    /// </summary>
    public interface IViewService
    {
        /// <summary>
        /// Get view with requested viewtype
        /// </summary>
        IEnumerable<Object> GetView(MetaModel metaModel, ViewType viewtype);

        /// <summary>
        /// Get meta data displayed underneath a node in the tree of a metamodel
        /// </summary>
        object? GetMeta(MetaModel model, int id);

        /// <summary>
        /// Returns one list of properties for each item that the flag refers to.
        /// </summary>
        IEnumerable<IEnumerable<MetaPropertyViewModel>> GetFlagDetails(MetaModel model, int flagId);

        /// <summary>
        /// Get reference table zip file for downloading
        /// </summary>
        CommandResponse ExportViews(string collectorId);
    }
}
