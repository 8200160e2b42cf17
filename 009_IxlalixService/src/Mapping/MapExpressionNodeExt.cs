/*
 * Converts an expression-node graph into view models, walking both child and parent links, with
 * one dictionary keyed by source node threaded through every recursive call so each node maps to a
 * single view.
 */
using System.Collections.Generic;

using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapExpressionNodeExt
    {
        public static ExpressionNodeViewModel ToView(
            this ExpressionNode meta,
            IDictionary<ExpressionNode, ExpressionNodeViewModel>? cache = null)
        {
            if (meta == null)
            {
                return null;
            }

            cache ??= new Dictionary<ExpressionNode, ExpressionNodeViewModel>();

            if (cache.TryGetValue(meta, out var existing))
            {
                return existing;
            }

            var view = new ExpressionNodeViewModel()
            {
                ArmCount = meta.ArmCount,
                Commentary = meta.Commentary,
                Depth = meta.Depth,
                Markup = meta.Markup,
                Name = meta.Name,
                NameIdentifier = meta.NameIdentifier,
                Position = meta.Position,
                Text = meta.Text,
                Type = meta.Type,
                TypeLabel = meta.TypeLabel
            };

            // Stored before the children and parent are mapped, so a child that maps its Parent
            // finds this view in the cache instead of recursing back without end.
            cache[meta] = view;

            view.Children = meta.Children?.Select(x => x.ToView(cache)).ToList() ?? [];
            view.Parent = meta.Parent is null ? null : meta.Parent.ToView(cache);

            return view;
        }
    }
}
