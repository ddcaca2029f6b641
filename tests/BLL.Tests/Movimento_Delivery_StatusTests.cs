using System;
using DALCore.Tests;
using Entity;
using Xunit;

namespace BLL.Tests
{
    public class Movimento_Delivery_StatusTests
    {
        [Fact]
        public void MovingBackDeletesOnlyThatOrdersLaterStatuses()
        {
            var ideMovimento = Guid.NewGuid();
            // The delete sends no query, so the run stops itself once the delete has been sent.
            var rec = RecordingDatabase.recordUntilStopped(() =>
            {
                Movimento_Delivery_StatusBLL.delByStatus(ideMovimento, Movimento_Delivery_Status.DELIVERY_STATUS.EM_PREPARO);
                throw new RecordingDatabase.Stopped();
            });

            Assert.Contains("Movimento__Ide = @Movimento_Delivery_Status_Movimento__Ide", rec.Sql);
            Assert.Equal(ideMovimento, rec.Value("@Movimento_Delivery_Status_Movimento__Ide"));
        }
    }
}
