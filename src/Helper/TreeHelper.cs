/*
 * Holds one rendering style for TreeExpressionHelper: a callback that writes a node's text into a
 * TreeItem's Builder, plus an optional style for the next level down. The extra constructors adapt
 * shorter callbacks to the TreeItem form.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Clarity.Framework.Helper; 

/// <param name="covertModelToString">第一个参数是当前Tree项的父项 第二个参数是Tree项的字符串</param>  
public class TreeHelper<T>(
    Action<TreeHelper<T>.TreeItem> covertModelToString,
    TreeHelper<T>? menustyle = null) {
    public Action<TreeHelper<T>.TreeItem>? CovertModelToString { get; private set; } = covertModelToString;

    /// <summary>
    /// Each overload passes Builder, Parent and ChildString, then Index, Count and Deep in that
    /// order, cut off at its arity.
    /// </summary>
    public TreeHelper(
        Action<StringBuilder, T, string> covertModelToString,
        TreeHelper<T>? menustyle = null)
        : this(item => covertModelToString.Invoke(item.Builder, item.Parent, item.ChildString), menustyle) { 
    }

    public TreeHelper(Action<StringBuilder, T, string, int> covertModelToString,
        TreeHelper<T>? menustyle = null) : this((item) => covertModelToString.Invoke(item.Builder, item.Parent, item.ChildString, item.Index), menustyle) { }

    public TreeHelper(Action<StringBuilder, T, string, int, int> covertModelToString, TreeHelper<T>? menustyle = null) :
        this((item) => covertModelToString.Invoke(item.Builder, item.Parent, item.ChildString, item.Index, item.Count), menustyle) { }

    public TreeHelper(Action<StringBuilder, T, string, int, int, int> covertModelToString, TreeHelper<T>? menustyle = null) : this((item) => covertModelToString.Invoke(item.Builder, item.Parent, item.ChildString, item.Index, item.Count, item.Deep), menustyle) { }

    /// <summary>
    /// Null means TreeExpressionHelper keeps this same style for children.
    /// </summary>
    public TreeHelper<T>? ChildMenuStyle { get; private set; } = menustyle;

    public TreeItem CreatTreeItem() => new TreeItem();

    [Serializable]
    public class TreeItem {
        /// <summary>
        /// TreeExpressionHelper sets this to the node being rendered itself, not to its parent;
        /// Index and Count give its place among siblings, and Deep is 0 for roots.
        /// </summary>
        public T Parent { get; set; } = default;

        public StringBuilder Builder { get; set; } = new StringBuilder();

        public IList<T>? Childs { get; set; } = null;

        public string ChildString { get; set; } = string.Empty;

        public int Index { get; set; } = 0;

        public int Count { get; set; } = 0;

        public int Deep { get; set; } = 0;
    }
}
