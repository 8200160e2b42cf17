/*
 * Maps one page of app identifiers to its view model, converting each entry with
 * MapAppIdentifierExt.ToView and passing NextPage through unchanged.
 */
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapAppIdentiferPageExt
{
    public static AppIdentifierPageViewModel ToView(this AppIdentifiersPage meta)
    {
        return new AppIdentifierPageViewModel
        {
            AppIdentifiers = meta.AppIdentifiers.ConvertAll(metaLocal => metaLocal.ToView()),
            NextPage = meta.NextPage
        };
    }
}
