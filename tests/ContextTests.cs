/*
 * Checks that a DataBaseDataContext made without arguments connects through SqlConnection with the
 * CadTrackerConnectionString1 setting, and that this setting differs from
 * CadTrackerConnectionString, so the two must hold different values.
 */
using System.Data.SqlClient;
using Dravidor.Cooperative.DalLinq.Properties;
using Xunit;

namespace Dravidor.Cooperative.DalLinq.Tests
{
    public class ContextTests
    {
        [Fact]
        public void DefaultConstructorUsesCadTrackerConnectionString1()
        {
            using (var context = new DataBaseDataContext())
            {
                var connection = Assert.IsType<SqlConnection>(context.Connection);
                Assert.Equal(Settings.Default.CadTrackerConnectionString1, connection.ConnectionString);
                Assert.NotEqual(Settings.Default.CadTrackerConnectionString, connection.ConnectionString);
            }
        }
    }
}
