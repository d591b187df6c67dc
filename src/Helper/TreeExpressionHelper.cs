/*
 * Renders a tree to one string bottom-up: getChilds(default) yields the roots, and each node's
 * children are rendered first, concatenated, and handed with the node to its style's callback,
 * which writes the node's text. Roots use the given style; each deeper level uses the current
 * style's ChildMenuStyle, and the last style in that chain repeats for any further depth.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Clarity.Framework.Helper; 

public static class TreeExpressionHelper {
    public static string ForEach<T>(
        Func<T?, IList<T>?>? getChilds, TreeHelper<T>? menuStyle) {
        if (menuStyle == null) {
            return "";
        }

        var builder = new StringBuilder();
        var childs = getChilds?.Invoke(default);
        if (childs != null) {
            for (int i = 0; i < childs.Count; i++) {
                var item = childs[i];
                builder.Append(ForEach(getChilds, menuStyle, item, i, childs.Count, 0));
            }
        }

        return builder.ToString();
    }

    private static string ForEach<T>(
        Func<T?, IList<T>?>? getChilds,
        TreeHelper<T> menuStyle,
        T parent,
        int index,
        int count,
        int deep) {
        if (menuStyle == null) {
            return "";
        }

        var builder = new StringBuilder();
        var childs = getChilds?.Invoke(parent);
        if (childs != null) {
            for (int i = 0; i < childs.Count; i++) {
                var item = childs[i];
                builder.Append(ForEach(getChilds, menuStyle: menuStyle.ChildMenuStyle ?? menuStyle, parent: item, index: i, count: childs.Count, deep: deep + 1));
            }
        }

        // Filled only after the children are rendered so ChildString is complete; without a
        // CovertModelToString the node, and its children's text with it, contributes nothing.
        var model = menuStyle.CreatTreeItem();
        model.Builder = new StringBuilder();
        model.Parent = parent;
        model.ChildString = builder.ToString();

        model.Index = index;
        model.Count = count;
        model.Deep = deep;
        model.Childs = childs;
        menuStyle.CovertModelToString?.Invoke(model);
        return model.Builder.ToString();
    }
}
