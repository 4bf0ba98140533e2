/*
 * Checks the entity classes of AdventureWorksContext against the service's data: associations
 * linked in both directions whatever order the entity sets load in, setters that validate and
 * raise PropertyChanged, collections whose Add and Remove go through those setters, and key
 * identity. Context points a new context at the service under Site, and Loaded fills Employees and
 * EmployeeAddresses, calling RunUntilIdle so both loads have finished. Expected values come from
 * the rows in Data through DataIds and Text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json;
using PriteRia.Web;
using Xunit;
using static PriteRia.Tests.Started;

namespace PriteRia.Tests
{
    public class EntityTests
    {
        [Fact]
        public void EachRecordReachesItsEmployeeAndBackWhateverTheLoadOrder()
        {
            AdventureWorksContext context = Context();
            // Pay histories and addresses arrive before any employee, then employees together with
            // department histories, so links must be made from whichever side loads second.
            context.Load(context.GetEmployeePayHistoriesQuery());
            context.Load(context.GetEmployeeAddressesQuery());
            RunUntilIdle();
            context.Load(context.GetEmployeesQuery());
            context.Load(context.GetEmployeeDepartmentHistoriesQuery());
            RunUntilIdle();

            Assert.Equal(10, context.Employees.Count());
            foreach (JsonElement row in Data.GetProperty("GetEmployees").EnumerateArray())
            {
                int id = row.GetProperty("EmployeeID").GetInt32();
                Func<JsonElement, bool> of = r => r.GetProperty("EmployeeID").GetInt32() == id;
                Employee employee = context.Employees.Single(e => e.EmployeeID == id);
                // An empty ManagerID in the data means no Employee2, otherwise Employee2 is the
                // employee with that id.
                Assert.Equal(row.Text("ManagerID"), employee.Employee2 == null ? "" : employee.Employee2.EmployeeID.ToString());
                // Employee1 holds exactly the employees whose ManagerID is this id.
                Assert.Equal(DataIds("GetEmployees", r => r.Text("ManagerID") == id.ToString()), Ids(employee.Employee1));
                // Only records whose Employee points back are counted, so each association must
                // agree in both directions.
                Assert.Equal(DataIds("GetEmployeeAddresses", of).Count(), employee.EmployeeAddresses.Count(a => a.Employee == employee));
                Assert.Equal(DataIds("GetEmployeeDepartmentHistories", of).Count(), employee.EmployeeDepartmentHistories.Count(d => d.Employee == employee));
                Assert.Equal(DataIds("GetEmployeePayHistories", of).Count(), employee.EmployeePayHistories.Count(p => p.Employee == employee));
            }
        }

        [Fact]
        public void SettersValidateRaiseChangesAndKeepAssociationsAndIdentity()
        {
            AdventureWorksContext context = Loaded();
            Employee employee = context.Employees.First();
            var changes = new List<string>();
            employee.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            // An invalid Gender, a null Title and a new value for a loaded key all throw, and the
            // next assertions show nothing changed.
            Assert.Throws<ValidationException>(() => employee.Gender = "MF");
            Assert.Throws<ValidationException>(() => employee.Title = null);
            Assert.Throws<ValidationException>(() => employee.EmployeeID = 99);
            // Setting the same value raises no PropertyChanged.
            employee.Title = employee.Title;
            Assert.Empty(changes);
            Assert.Equal(new object[] { "M", "Chief Executive Officer", 1 }, new object[] { employee.Gender, employee.Title, employee.EmployeeID });
            employee.Title = "Chief";
            Assert.Equal(new[] { "Title" }, changes);

            EmployeeAddress address = context.EmployeeAddresses.First();
            // Employee1's first entry is employee 2, so the address's key follows to 2 and the
            // address moves between the two collections.
            address.Employee = employee.Employee1.First();
            Assert.Equal(2, address.EmployeeID);
            Assert.Contains(address, employee.Employee1.First().EmployeeAddresses);
            Assert.DoesNotContain(address, employee.EmployeeAddresses);

            var before = context.Employees.ToList();
            // Reloading keeps the same instances in the same order and leaves the local Title edit
            // in place.
            context.Load(context.GetEmployeesQuery());
            RunUntilIdle();
            Assert.Equal(before, context.Employees);
            Assert.Equal("Chief", employee.Title);
        }

        [Fact]
        public void CollectionsGoThroughTheSettersAndNullClearsTheKey()
        {
            AdventureWorksContext context = Loaded();
            Employee manager = context.Employees.Single(e => e.EmployeeID == 5);
            Employee report = context.Employees.Single(e => e.EmployeeID == 7);
            EmployeeAddress address = report.EmployeeAddresses.Single();

            // Adding to another employee's collection goes through the address's Employee setter:
            // the key becomes 5 and the address leaves employee 7's collection.
            manager.EmployeeAddresses.Add(address);
            Assert.Same(manager, address.Employee);
            Assert.Equal(5, address.EmployeeID);
            Assert.Empty(report.EmployeeAddresses);
            // Removing sets Employee to null, and the int key falls back to 0.
            manager.EmployeeAddresses.Remove(address);
            Assert.Null(address.Employee);
            Assert.Equal(0, address.EmployeeID);

            // ManagerID is nullable, so removing from Employee1 or setting Employee2 to null gives
            // null rather than 0.
            manager.Employee1.Remove(report);
            Assert.Null(report.Employee2);
            Assert.Null(report.ManagerID);
            Assert.DoesNotContain(report, manager.Employee1);
            // The first employee has id 1, so adding to its Employee1 sets ManagerID to 1.
            context.Employees.First().Employee1.Add(report);
            Assert.Equal(1, report.ManagerID);
            report.Employee2 = null;
            Assert.Null(report.ManagerID);
        }

        [Fact]
        public void EditableKeyTakesOnlyItsFirstValueAndCompositeKeysMatchPartByPart()
        {
            var employee = new Employee();
            // On a new Employee the key takes its first value, and only a second change throws.
            employee.EmployeeID = 20;
            Assert.Throws<ValidationException>(() => employee.EmployeeID = 21);
            Assert.Equal(20, employee.EmployeeID);

            Func<int, int, object> key = (addressID, employeeID) => new EmployeeAddress { AddressID = addressID, EmployeeID = employeeID }.GetIdentity();
            // Identities compare by value part by part: (1, 2) equals another (1, 2) but not (2,
            // 1).
            Assert.Equal(key(1, 2), key(1, 2));
            Assert.NotEqual(key(1, 2), key(2, 1));
        }

        private static AdventureWorksContext Context()
        {
            return new AdventureWorksContext(new Uri(Site + "PriteRia-Web-AdventureWorksService.svc"));
        }

        private static AdventureWorksContext Loaded()
        {
            AdventureWorksContext context = Context();
            context.Load(context.GetEmployeesQuery());
            context.Load(context.GetEmployeeAddressesQuery());
            RunUntilIdle();
            return context;
        }
    }
}
