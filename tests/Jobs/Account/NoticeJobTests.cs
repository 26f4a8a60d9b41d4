using System.Reactive;
using System.Reactive.Linq;
using Suica.Model.Infomations;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J36: the notice list the server serves, read on the notice screen.</summary>
[Collection(AccountJobsCollection.Name)]
public class NoticeJobTests
{
    [Fact]
    public async Task J36_ReadANotice_ListsTheServersNotices_AndOpeningOneStoresItsReadFlag()
    {
        using var jobs = new AccountJobs();
        await jobs.StartAsync();
        var notices = jobs.Resolve<ISuicaInfomationProvider>();
        // The list is loaded before the screen is resolved, so the screen shows the server's
        // single notice.
        Assert.True(await notices.GetNoticeListAsync());

        var screen = jobs.Resolve<DisplaySuicaInfomationViewModel>();
        // The handler answers the adapter update at once, so selecting an item does not wait on a
        // view.
        screen.UpdateRecyclerViewAdapter.RegisterHandler(c => c.SetOutput(Unit.Default));
        var cell = Assert.Single(screen.NoticeList);
        Assert.Equal(("メンテナンスのお知らせ", false), (cell.InfomationTitle, cell.IsAlreadyRead));

        screen.NoticeListSelectedItemMessageId = cell.MessageId;
        await screen.ListAdapter_ItemSelected.Execute();

        // The read flag must be stored in the provider's list, not only in the screen's cell.
        Assert.True(Assert.Single(notices.NoticeList).IsAlreadyRead);
    }
}
