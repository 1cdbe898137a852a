/*
 * Tests the customer view models against a fresh database. The constructor seeds two active
 * customers, C1 and C2, and one inactive customer, C3. It also adds categories K1 and K3 and
 * routes R1 and R3, but no rows for K2 or R2. The tests expect active customers sorted by
 * description, each address joined to its phone, and filtering by category or route. They also
 * expect a category or route to be listed only when an active customer uses it. The last test
 * rebuilds the search-box filter locally.
 */
using System.Linq;
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Xunit;

namespace SalesOrders.Tests
{
    public class CustomersTests : DatabaseTest
    {
        public CustomersTests()
        {
            // C2 is inserted before C1 on purpose. The sort test below can then only pass if the
            // view model orders the list by description and not by insertion order.
            Insert(new ACUS { CusCode = "C2", CusDescription = "Βήτα", CusCat = "K1", CusDromologio = "R1", IsActive = "1",
                              CusAddress = "Οδός 1", CusTelefon = "210", CusDescriptionAfmAddress = "Βήτα 099 Οδός Αθηνάς 1" },
                   new ACUS { CusCode = "C1", CusDescription = "Άλφα", CusCat = "K2", CusDromologio = "R2", IsActive = "1",
                              CusAddress = "Οδός 2", CusTelefon = "220", CusDescriptionAfmAddress = "Άλφα 088 Πλατεία Καφέ" },
                   new ACUS { CusCode = "C3", CusDescription = "Γάμμα", CusCat = "K3", CusDromologio = "R3", IsActive = "0" },
                   new ACCU { CcuCode = "K1", CcuDescription = "Χονδρική" }, new ACCU { CcuCode = "K3", CcuDescription = "Παλαιοί" },
                   new ADRO { DroCode = "R1", DroDescription = "Κέντρο" }, new ADRO { DroCode = "R3", DroDescription = "Βόρεια" });
        }

        [Fact]
        public void ListsActiveCustomersByNameAndFiltersByCategoryOrRoute()
        {
            var vm = new CustomersVM();
            // "Άλφα" sorts before "Βήτα", so C1 comes first. C3 is left out because its IsActive
            // is "0".
            Assert.Equal(new[] { "C1", "C2" }, vm.GetCustomers().Select(c => c.CusCode));
            // The listed address is C1's CusAddress and CusTelefon, joined by four spaces.
            Assert.Equal("Οδός 2    220", vm.GetCustomers()[0].CusAddress);
            Assert.Equal(new[] { "C2" }, vm.GetCategoryCustomers("K1").Select(c => c.CusCode));
            Assert.Equal(new[] { "C2" }, vm.GetDromologioCustomers("R1").Select(c => c.CusCode));
            // K3's only customer is the inactive C3, so filtering by K3 gives nothing.
            Assert.Empty(vm.GetCategoryCustomers("K3"));
            // A lookup by code still finds C3 even though it is inactive.
            Assert.Equal("0", vm.GetCustomer("C3").IsActive);
        }

        [Fact]
        public void CategoriesAndRoutesListOnlyThoseOfActiveCustomers()
        {
            // K2 has no ACCU row and K3 has only an inactive customer, so only K1 is left. Routes
            // work the same way, so only R1 is left.
            Assert.Equal(new[] { "K1" }, new CategCustomersVM().GetCategCustomers().Select(c => c.CcuCode));
            Assert.Equal(new[] { "R1" }, new DromCustomersVM().GetDromCustomers().Select(d => d.DroCode));
        }

        [Fact]
        public void SearchIgnoresAccentsAndCaseAndNeedsEveryWord()
        {
            var customers = new CustomersVM().GetCustomers();
            // The filter that Customers' search box applies
            string[] Search(string query) => customers.Where(x => TextSearch.RemoveTonous(query, true).Split(' ')
                .All(TextSearch.RemoveTonous(x.CusDescriptionAfmAddress, true).Contains)).Select(c => c.CusCode).ToArray();

            Assert.Equal(new[] { "C1" }, Search("αλφα καφε"));
            Assert.Equal(new[] { "C2" }, Search("ΑΘΗΝΑΣ βητα"));
            // "αλφα" matches only C1 and "αθηνας" matches only C2, so no customer holds both
            // words.
            Assert.Empty(Search("αλφα αθηνας"));
        }
    }
}
