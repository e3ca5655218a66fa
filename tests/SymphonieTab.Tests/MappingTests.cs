/*
 * Builds the program's AutoMapper configuration through Program.Start and asserts that every
 * destination member of every registered map is mapped.
 */
using Xunit;
using ZALDATIX.ERP.UI.Shared.Configuration;

namespace SymphonieTab.Tests
{
    public class MappingTests
    {
        [Fact]
        public void Every_member_of_the_maps_that_the_managers_use_is_mapped()
        {
            Program.Start();

            AutoMapperConfiguration.Mapper.ConfigurationProvider.AssertConfigurationIsValid();
        }
    }
}
