/*
 * Exercises the form validators, the page bar, list paging, response models, connection balancers,
 * task and thread helpers, repeating timers and tree rendering, asserting exact outputs. Each test
 * builds its own subjects, so the tests share no state. Bar turns a whole page bar into one
 * comparable string. Some tests depend on timing: a 100 ms cancel or timeout races work that
 * sleeps for 3 s, and repeating timers are awaited for at most 20 s.
 */
using System.Text;
using Clarity.Framework.Enums;
using Clarity.Framework.Extensions;
using Clarity.Framework.Helper;
using Clarity.Framework.Helper.FormValidateHelper;

namespace Clarity.Framework.Tests;

public class PagingTaskTests
{
    /// <summary>
    /// Joins the Text of every shown item with single spaces; for 30 rows at 10 per page with
    /// prev/next text set to « and », this gives "« 1 2 3 »".
    /// </summary>
    private static string Bar(PageMessage page) => string.Join(" ", page.GetPageShowItems().Select(x => x.Text));

    [Fact]
    public async Task Forms_EveryValidator()
    {
        var options = new List<ChosenDisableModel> { new() { Value = "a" }, new() { Value = "b" } };
        // Each case pairs a validator with one value it must accept and one it must reject. The
        // validator's type name is used as the assertion message, so a failure names its case. The
        // pairs pin the bounds: LengthValidator 2..3 accepts "abc" (3) and rejects "abcd" (4), and
        // LongRangeValidator 1..5 accepts 5 and rejects 6, so both maximums are inclusive.
        var cases = new (IFormValidator validator, object good, object bad)[]
        {
            (new NotNullValidator { IsNotNull = true }, 1, null),
            (new RequiredValidator { IsRequired = true }, "x", ""),
            (new LengthValidator { Min = 2, Max = 3 }, "abc", "abcd"),
            (new LeftRightSpaceValidator { IsNotAllowLeftSpace = true, IsNotAllowRightSpace = true }, "a b", "a "),
            (new LongRangeValidator { Min = 1, Max = 5 }, 5L, 6L),
            (new DoubleRangeValidator { Min = 0.5, Max = 1 }, 0.5, 1.5),
            (new DateTimeRangeValidator { Min = new DateTime(2024, 1, 1) }, new DateTime(2024, 1, 1), new DateTime(2023, 12, 31)),
            (new StringRangeValidater { Min = "b", Max = "d" }, "c", "e"),
            (new NotContinueCharValidator { Max = 3 }, "ab1ba", "xcba"),
            (new NotSameCharValidator { Max = 3 }, "aab", "aaab"),
            (new RegexValidator { Regexs = { "^a", "b$" } }, "ab", "ac"),
            (new RegexValidator { Regexs = { "^a", "b$" }, ValidatorCompareType = RegexValidatorCompareType.Or }, "cb", "cc"),
            (new SelectOneValidator { List = options, Min = 0 }, "b", "c"),
            (new SelectMultipleValidator { List = options, Max = 2 }, new[] { "a", "b" }, new[] { "a", "c" }),
            (new SwitchValidator(), true, "on"),
        };
        foreach (var (validator, good, bad) in cases)
        {
            Assert.True(await validator.Validate(good), validator.GetType().Name);
            Assert.False(await validator.Validate(bad), validator.GetType().Name);
        }
        // With only Max set, the value above it is still rejected.
        Assert.False(await new LongRangeValidator { Max = 5 }.Validate(6L));
        // A string is rejected by a LongRangeValidator with default settings, even one that reads
        // as a number.
        Assert.False(await new LongRangeValidator().Validate("5"));
    }

    [Fact]
    public void Pager_WindowFirstLastPrevNextAndTemplates()
    {
        // 200 rows at 10 per page make 20 pages, and page 10 is current.
        var page = PageMessage.Creat(200, 10).SetUrl("/list").SetCurrent(10)
            .SetTextTemplate("{PageCurrent}/{PageCount} of {TotalCount}").SetSelectPosition(PageItemPosition.Left);
        // The assertion shows a leading "10" with the Left select position. It also shows a window
        // of seven pages centred on 10 (7 to 13), first and last pages behind ellipses, and the
        // filled text template at the end.
        Assert.Equal("10 < 1 ... 7 8 9 10 11 12 13 ... 20 > 10/20 of 200", Bar(page));
        var items = page.GetPageShowItems();
        // Item 1 is "<", which points to the page before the current one; a plain URL gets
        // "?page=N" appended.
        Assert.Equal("/list?page=9", items[1].Url);
        Assert.Equal("/list?page=20", items.Single(x => x.Text == "20").Url);
        Assert.Equal("/list?page=11", items.Single(x => x.Text == ">").Url);
        // On page 1 the window cannot centre, so it runs 1 to 7, with only the trailing ellipsis
        // before page 20.
        Assert.Equal("1 2 3 4 5 6 7 ... 20", Bar(PageMessage.Creat(200, 10).SetCurrent(1).SetIsShowPrevNext(false)));
        Assert.Equal("« 1 2 3 »", Bar(PageMessage.Creat(30, 10).SetPrevNextText("«", "»")));
        // 100 rows make 10 pages. A current page of 99 still yields a bar ending at 10, and a
        // button size of 3 shows 8 9 10.
        Assert.Equal("< 8 9 10 >", Bar(PageMessage.Creat(100, 10).SetCurrent(99).SetButtonSize(3).SetIsShowFirstLast(false)));
        // A {Page} placeholder is filled in place instead of appending a page parameter. Index 3
        // is page 3 because index 0 is "<".
        Assert.Equal("/a?p=3", PageMessage.Creat(30, 10).SetUrl("/a?p={Page}").GetPageShowItems()[3].Url);
        // On the last page the final item, ">", is disabled.
        Assert.True(PageMessage.Creat(30, 10).SetCurrent(3).GetPageShowItems().Last().Disabled);
    }

    [Fact]
    public void Pager_UrlFromParametersKeepsThePlaceholder()
    {
        // 95 rows make 10 pages. The existing query keeps a=1, drops b because it is in the
        // exclusion list, and adds q with its space encoded as "+". The page parameter is moved to
        // the end and set to each item's number.
        var page = PageMessage.Creat(95, 10).SetUrl("/list?a=1&b=2&page=3", new Dictionary<string, object> { ["q"] = "x y" }, new List<string> { "b" }).SetCurrent(2);
        Assert.Equal("/list?a=1&q=x+y&page=3", page.GetPageShowItems().Single(x => x.Text == "3").Url);
        // The callback fills the parameter dictionary instead of a ready-made one.
        var fromCallbacks = PageMessage.Creat(95, 10).SetUrl("/list", d => d["q"] = "z", null);
        Assert.Equal("/list?q=z&page=4", fromCallbacks.GetPageShowItems().Single(x => x.Text == "4").Url);
        // A "page" entry in the parameters is replaced by each item's page, not repeated.
        var fromQuery = PageMessage.Creat(95, 10).SetUrl("/list", new Dictionary<string, object> { ["page"] = 3 });
        Assert.Equal("/list?page=4", fromQuery.GetPageShowItems().Single(x => x.Text == "4").Url);
    }

    [Fact]
    public void Pager_EllipsisOnlyWhereAPageIsSkipped()
    {
        // Page 5 of 10 gives the window 2 to 8. Page 1 sits next to 2, so no ellipsis appears
        // there; page 9 is skipped, so one appears before 10.
        Assert.Equal("< 1 2 3 4 5 6 7 8 ... 10 >", Bar(PageMessage.Creat(95, 10).SetCurrent(5)));
        // Page 6 gives the window 3 to 9. Page 2 is skipped, so the ellipsis moves to the front,
        // and 10 follows 9 directly.
        Assert.Equal("< 1 ... 3 4 5 6 7 8 9 10 >", Bar(PageMessage.Creat(95, 10).SetCurrent(6)));
    }

    [Fact]
    public void Pager_NoItemsDisablesPrevAndNext()
    {
        // With zero rows there are no page numbers; only the prev and next items remain, both
        // disabled and both on page 1.
        var items = PageMessage.Creat(0, 10).SetUrl("/l").GetPageShowItems();
        Assert.Equal(new[] { "<", ">" }, items.Select(x => x.Text));
        Assert.All(items, x => Assert.True(x.Disabled));
        Assert.All(items, x => Assert.Equal(1, x.Current));
    }

    [Fact]
    public void Paging_OnePageOfAListOrQuery()
    {
        var rows = Enumerable.Range(1, 25).ToList();
        // Pages are 1-based: page 3 of size 10 over 25 rows is rows 21 to 25. The out value is the
        // full count, not the page size.
        Assert.Equal(new[] { 21, 22, 23, 24, 25 }, rows.ToPageList(3, 10, out long count));
        Assert.Equal(25, count);
        Assert.Empty(rows.ToPageList(4, 10, out _));
        // The IQueryable overload pages the same way: page 6 of size 2 skips 10 rows.
        Assert.Equal(new[] { 11, 12 }, rows.AsQueryable().ToPageList(6, 2, out long queryCount));
        Assert.Equal(25, queryCount);
        Assert.Equal(new[] { 1, 2 }, rows.ToPageList(1, 2));
        // Page 0 yields nothing.
        Assert.Empty(rows.AsQueryable().ToPageList(0, 2));
    }

    [Fact]
    public void ResponsePages_ModelsAndIcons()
    {
        // Each setter returns the model, so the calls chain.
        var model = new ResponseExampleModel().SetTitle("t").SetContent("c").SetUrl("/u").SetTimeOut(3).SetTipsType(ResponseTipsType.Success);
        Assert.Equal(("t", "c", "/u", 3L), (model.Title, model.Content, model.Url, model.TimeOut));
        // A Success tips type with no icon set gives an inline SVG data URI.
        Assert.StartsWith("data:image/svg+xml;base64,", model.Icon);
        // An explicit icon wins over the one the tips type would give.
        Assert.Equal("x.svg", new ResponseExampleModel().SetIcon("x.svg").SetTipsType(ResponseTipsType.Error).Icon);
        Assert.Equal("", new ResponseExampleModel().Icon);
        // The cast is needed because SetHomeUrl's result is read through ResponseExampleModel to
        // reach HomeUrl.
        Assert.Equal("h", ((ResponseExampleModel)new ResponseExampleModel().SetHomeUrl("h")).HomeUrl);
        Assert.Equal("n", new ResponseModel().SetTitle("n").Title);
    }

    [Fact]
    public void Balancers_OrderRandomAndWeight()
    {
        // With equal weights, the order balancer cycles through entries in the order they were
        // added.
        var order = ConnectionBalancerHelper.GetOrderConnectionBalancer<string>().Add("a", 1).Add("b", 1);
        Assert.Equal(new[] { "a", "b", "a" }, new[] { order.Get(), order.Get(), order.Get() });
        var random = ConnectionBalancerHelper.GetRandomConnectionBalancer<string>().Add("a", 1).Add("b", 1);
        Assert.Contains(random.Get(), new[] { "a", "b" });
        // Weights 3 and 1 over 8 picks come out as exactly 6 and 2, so the weight balancer repeats
        // a fixed cycle of four rather than drawing at random.
        var weight = ConnectionBalancerHelper.GetWeightConnectionBalancer<string>().Add("three", 3).Add("one", 1);
        var picks = Enumerable.Range(0, 8).Select(_ => weight.Get()).ToList();
        Assert.Equal((6, 2), (picks.Count(x => x == "three"), picks.Count(x => x == "one")));
        // WeightRoundRobin returns indexes into its weight array: index 0 three times, then index
        // 1.
        var robin = new ConnectionBalancerHelper.WeightRoundRobin(new[] { 3, 1 });
        Assert.Equal(new[] { 0, 0, 0, 1 }, Enumerable.Range(0, 4).Select(_ => robin.Get()));
        // After Dispose, Get returns null instead of an entry.
        weight.Dispose();
        Assert.Null(weight.Get());
    }

    [Fact]
    public void Balancers_ZeroWeightIsNeverPicked()
    {
        // An entry with weight 0 is never chosen in 100 picks.
        var weight = ConnectionBalancerHelper.GetWeightConnectionBalancer<string>().Add("Zero", 0).Add("Ten", 10);
        Assert.All(Enumerable.Range(0, 100).Select(_ => weight.Get()), x => Assert.Equal("Ten", x));
    }

    [Fact]
    public async Task Tasks_RunOffThreadWithTimeoutOrCallback()
    {
        var caller = Environment.CurrentManagedThreadId;
        // The first value reports whether the work finished; the second is its result, here the
        // thread id it ran on.
        var (ok, thread) = await TaskHelper.Run(() => Environment.CurrentManagedThreadId);
        Assert.True(ok);
        Assert.NotEqual(caller, thread);
        using var cancel = new CancellationTokenSource(100);
        // The token cancels at 100 ms, so Run reports false rather than waiting for the 3 s sleep.
        Assert.False(await TaskHelper.Run(() => Thread.Sleep(3000), cancel.Token));
        Task<int> seen = null;
        // The callback receives the finished task, so its Result is ready.
        await TaskHelper.Run(() => 7, t => seen = t);
        Assert.Equal(7, seen.Result);
        Assert.Equal(8, await TaskHelper.RunLong(() => 8));
        Assert.Equal(9, await 9.InTask());
        Assert.Equal(5, ThreadHelper.Run(() => 5));
        // When the 100 ms timeout passes, Run returns the default value 0 instead of the result.
        Assert.Equal(0, ThreadHelper.Run(() => { Thread.Sleep(3000); return 5; }, true, 100));
        var interrupted = 0;
        ThreadHelper.Run(() => { try { Thread.Sleep(3000); } catch (ThreadInterruptedException) { Interlocked.Increment(ref interrupted); } }, false, 100);
        ThreadHelper.Run(() => { try { Thread.Sleep(3000); } catch (ThreadInterruptedException) { Interlocked.Increment(ref interrupted); } return 5; }, true, 100);
        // Both timed-out overloads interrupt their sleeping threads. SpinUntil allows up to 2 s
        // for the two interrupts to be counted.
        Assert.True(SpinWait.SpinUntil(() => interrupted == 2, 2000));
        var hits = 0;
        // MultiThreading returns only after the action has run once on each of the 4 threads.
        ThreadHelper.MultiThreading(4, _ => Interlocked.Increment(ref hits));
        Assert.Equal(4, hits);
    }

    [Fact]
    public async Task Timers_RepeatUntilCountOrTrue()
    {
        var taskDone = new TaskCompletionSource<long>();
        long taskCalls = 0;
        // The function returns false each time, so it runs until the count of 3 is used up; the
        // completion callback then records how many calls were made.
        await TaskHelper.Run((long i) => { taskCalls++; return false; }, 20, 3, true, ok => taskDone.TrySetResult(taskCalls));
        Assert.Equal(3, await taskDone.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        var onceDone = new TaskCompletionSource<long>();
        long onceCalls = 0;
        await TaskHelper.Run((long i) => { onceCalls++; return false; }, 20, 1, true, ok => onceDone.TrySetResult(onceCalls));
        Assert.Equal(1, await onceDone.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        long threadOnceCalls = 0;
        ThreadHelper.Run((long i) => { threadOnceCalls++; return false; }, 20, 1, true);
        // The pause gives a single-run timer time to fire again, so a count of 1 is proven to mean
        // one call.
        await Task.Delay(200);
        Assert.Equal((1, 1), (onceCalls, threadOnceCalls));

        var threadDone = new TaskCompletionSource<bool>();
        // With a count of 0, the function keeps running until it returns true, here when i is 1,
        // and the callback receives true.
        ThreadHelper.Run((long i) => i == 1, 20, 0, false, ok => threadDone.TrySetResult(ok));
        Assert.True(await threadDone.Task.WaitAsync(TimeSpan.FromSeconds(20)));

        var actionDone = new TaskCompletionSource<long>();
        long actionCalls = 0;
        // The Action overload stops after its count of 2 calls and then runs its no-argument
        // callback.
        ThreadHelper.Run(() => { actionCalls++; }, 20, 2, false, () => actionDone.TrySetResult(actionCalls));
        Assert.Equal(2, await actionDone.Task.WaitAsync(TimeSpan.FromSeconds(20)));
    }

    /// <summary>
    /// A Parent of 0 marks a top-level node in the lookup below.
    /// </summary>
    private record Node(int Id, int Parent, string Name);

    [Fact]
    public void Trees_RenderNestedItems()
    {
        var nodes = new List<Node> { new(1, 0, "a"), new(2, 1, "b"), new(3, 1, "c"), new(4, 0, "d") };
        // The child template also receives the item's index among its siblings, the sibling count
        // and the depth.
        var child = new TreeHelper<Node>((sb, n, inner, index, count, deep) => sb.Append($"<li>{n.Name}{index}/{count}@{deep}</li>"));
        var root = new TreeHelper<Node>((sb, n, inner) => sb.Append($"<ul>{n.Name}{inner}</ul>"), child);
        // The lookup gets null for the top level and returns the children of the given node. Node
        // a holds b (index 0 of 2, depth 1) and c; d has no children, so its inner text is empty.
        var html = TreeExpressionHelper.ForEach(parent => nodes.Where(x => x.Parent == (parent?.Id ?? 0)).ToList(), root);
        Assert.Equal("<ul>a<li>b0/2@1</li><li>c1/2@1</li></ul><ul>d</ul>", html);
        // A null helper renders an empty string.
        Assert.Equal("", TreeExpressionHelper.ForEach<Node>(_ => nodes, null));
    }
}
