using Suica.Model.BusinessEntity.Tickets;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class TicketUtilsTests
{
    [Theory]
    [InlineData(-15, TicketExpiryState.Valid)]
    [InlineData(-14, TicketExpiryState.ExpireSoon)]
    [InlineData(1, TicketExpiryState.Expired)]
    public void ExpiryStateFollowsTheDaysSinceTheEndDate(int expired, TicketExpiryState state)
    {
        Assert.Equal(state, TicketUtils.GetExpiryState(expired));
    }

    [Fact]
    public void OnlyASettledPassMenuStatusHasEnded()
    {
        // Status 1 counts as Valid and 9 as Expired.
        Assert.Equal(TicketExpiryState.Valid, TicketUtils.GetExpiryStateForGetPassMenuInfo(1));
        Assert.Equal(TicketExpiryState.Expired, TicketUtils.GetExpiryStateForGetPassMenuInfo(9));
    }
}
