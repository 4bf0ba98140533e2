/*
 * Defines three client-side RIA Services entities, each a child record of Employee with a
 * composite key. Every data property setter does nothing when the value is unchanged. Otherwise it
 * raises the changing notification, validates, stores and raises the changed notification; because
 * validation runs before the store, a throwing validator leaves the old value. Each Employee
 * property keeps the EntityRef, the EmployeeID foreign key and the matching collection on Employee
 * in step. GetIdentity builds the key from the fields marked Key.
 */
namespace PriteRia.Web {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Employee records at different locations.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/PriteRia.Web")]
    public sealed class EmployeeAddress : Entity {
        
        /// <summary>
        /// Backing fields are written only through the property setters, which raise the
        /// notifications; GetIdentity reads _addressID and _employeeID directly.
        /// </summary>
        private int _addressID;
        
        /// <summary>
        /// Created lazily by the Employee getter, so it is null until that property is first read
        /// or set.
        /// </summary>
        private EntityRef<Employee> _employee;
        
        private int _employeeID;
        
        private DateTime _modifiedDate;
        
        private Guid _rowguid;
        
        public EmployeeAddress() {
        }
        
        /// <summary>
        /// AddressID and EmployeeID are both marked Key, making the identity the pair;
        /// RoundtripOriginal keeps the original value to send with updates.
        /// </summary>
        [Key()]
        [DataMemberAttribute()]
        [RoundtripOriginal()]
        public int AddressID {
            get {
                return this._addressID;
            }
            set {
                if ((this._addressID != value)) {
                    this.RaiseDataMemberChanging("AddressID");
                    this.ValidateProperty("AddressID", value);
                    this._addressID = value;
                    this.RaiseDataMemberChanged("AddressID");
                }
            }
        }
        
        /// <summary>
        /// Holds the entity reference that defines the relationship between this entity 
        /// and its related Employee entity.
        /// </summary>
        [Association("Employee_EmployeeAddress", "EmployeeID", "EmployeeID", IsForeignKey=true)]
        [XmlIgnore()]
        public Employee Employee {
            get {
                // The EntityRef is given FilterEmployee as its match rule, so the Employee it
                // returns is one whose EmployeeID equals this entity's.
                if ((this._employee == null)) {
                    this._employee = new EntityRef<Employee>(this, "Employee", this.FilterEmployee);
                }
                return this._employee.Entity;
            }
            set {
                // Reading through the getter here also creates the EntityRef, so _employee is
                // non-null in the lines below.
                Employee previousValue = this.Employee;
                if ((previousValue != value)) {
                    this.ValidateProperty("Employee", value);
                    if ((previousValue != null)) {
                        // The old link is cleared before this entity is removed from the old
                        // employee's collection, so the reference is already null while that
                        // collection handles the removal.
                        this._employee.Entity = null;
                        previousValue.EmployeeAddresses.Remove(this);
                    }
                    if ((value != null)) {
                        // The foreign key is set before the EntityRef so FilterEmployee matches
                        // the new employee; assigning null resets EmployeeID to 0, the default of
                        // int.
                        this.EmployeeID = value.EmployeeID;
                    }
                    else {
                        this.EmployeeID = default(int);
                    }
                    this._employee.Entity = value;
                    if ((value != null)) {
                        // Keeps both sides of the association in step: moving from employee 3 to 8
                        // removes this from 3's EmployeeAddresses and adds it to 8's.
                        value.EmployeeAddresses.Add(this);
                    }
                    // Only the association raises PropertyChanged here; EmployeeID raised its own
                    // notifications when it was assigned above.
                    this.RaisePropertyChanged("Employee");
                }
            }
        }
        
        /// <summary>
        /// Holds the foreign-key value for this entity's Employee_EmployeeAddress 
        /// relationship.
        /// </summary>
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public int EmployeeID {
            get {
                return this._employeeID;
            }
            set {
                if ((this._employeeID != value)) {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }

        /// <summary>
        /// ModifiedDate and rowguid carry no Key or RoundtripOriginal marks, so they are not part
        /// of the identity.
        /// </summary>
        [DataMemberAttribute()]
        public DateTime ModifiedDate {
            get {
                return this._modifiedDate;
            }
            set {
                if ((this._modifiedDate != value)) {
                    this.RaiseDataMemberChanging("ModifiedDate");
                    this.ValidateProperty("ModifiedDate", value);
                    this._modifiedDate = value;
                    this.RaiseDataMemberChanged("ModifiedDate");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Guid rowguid {
            get {
                return this._rowguid;
            }
            set {
                if ((this._rowguid != value)) {
                    this.RaiseDataMemberChanging("rowguid");
                    this.ValidateProperty("rowguid", value);
                    this._rowguid = value;
                    this.RaiseDataMemberChanged("rowguid");
                }
            }
        }
        
        private bool FilterEmployee(Employee entity) {
            // Match rule for the EntityRef: an Employee qualifies only when its EmployeeID equals
            // this entity's current foreign key.
            return (entity.EmployeeID == this.EmployeeID);
        }
        
        public override object GetIdentity() {
            // Composite identity in a fixed order; AddressID 5 with EmployeeID 7 gives the key (5,
            // 7).
            return EntityKey.Create(this._addressID, this._employeeID);
        }
    }
    
    /// <summary>
    /// Employee department transfers.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/PriteRia.Web")]
    public sealed class EmployeeDepartmentHistory : Entity {
        
        /// <summary>
        /// Four fields form this entity's key: department, employee, shift and start date, so
        /// records of one employee must differ in at least one of the others.
        /// </summary>
        private short _departmentID;
        
        private EntityRef<Employee> _employee;
        
        private int _employeeID;
        
        /// <summary>
        /// Only EndDate is nullable; the lifted != treats two nulls as equal, so clearing an
        /// already empty date raises nothing.
        /// </summary>
        private Nullable<DateTime> _endDate;
        
        private DateTime _modifiedDate;
        
        private byte _shiftID;
        
        private DateTime _startDate;
        
        public EmployeeDepartmentHistory() {
        }
        
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public short DepartmentID {
            get {
                return this._departmentID;
            }
            set {
                if ((this._departmentID != value)) {
                    this.RaiseDataMemberChanging("DepartmentID");
                    this.ValidateProperty("DepartmentID", value);
                    this._departmentID = value;
                    this.RaiseDataMemberChanged("DepartmentID");
                }
            }
        }
        
        /// <summary>
        /// Holds the entity reference that defines the relationship between this entity 
        /// and its related Employee entity.
        /// </summary>
        [Association("Employee_EmployeeDepartmentHistory", "EmployeeID", "EmployeeID", IsForeignKey=true)]
        [XmlIgnore()]
        public Employee Employee {
            get {
                if ((this._employee == null)) {
                    // Lazy EntityRef matched through this class's FilterEmployee, as in
                    // EmployeeAddress.
                    this._employee = new EntityRef<Employee>(this, "Employee", this.FilterEmployee);
                }
                return this._employee.Entity;
            }
            set {
                Employee previousValue = this.Employee;
                if ((previousValue != value)) {
                    this.ValidateProperty("Employee", value);
                    if ((previousValue != null)) {
                        this._employee.Entity = null;
                        // Here the collection kept in step is EmployeeDepartmentHistories on the
                        // old and new Employee.
                        previousValue.EmployeeDepartmentHistories.Remove(this);
                    }
                    if ((value != null)) {
                        this.EmployeeID = value.EmployeeID;
                    }
                    else {
                        // Detaching sets EmployeeID to 0, and because EmployeeID is a key part
                        // this also changes the value GetIdentity builds.
                        this.EmployeeID = default(int);
                    }
                    this._employee.Entity = value;
                    if ((value != null)) {
                        value.EmployeeDepartmentHistories.Add(this);
                    }
                    // Raised also when the new value is null, so bindings see a detach.
                    this.RaisePropertyChanged("Employee");
                }
            }
        }
        
        /// <summary>
        /// Holds the foreign-key value for this entity's Employee_EmployeeDepartmentHistory 
        /// relationship.
        /// </summary>
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public int EmployeeID {
            get {
                return this._employeeID;
            }
            set {
                if ((this._employeeID != value)) {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<DateTime> EndDate {
            get {
                return this._endDate;
            }
            set {
                if ((this._endDate != value)) {
                    this.RaiseDataMemberChanging("EndDate");
                    this.ValidateProperty("EndDate", value);
                    this._endDate = value;
                    this.RaiseDataMemberChanged("EndDate");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DateTime ModifiedDate {
            get {
                return this._modifiedDate;
            }
            set {
                if ((this._modifiedDate != value)) {
                    this.RaiseDataMemberChanging("ModifiedDate");
                    this.ValidateProperty("ModifiedDate", value);
                    this._modifiedDate = value;
                    this.RaiseDataMemberChanged("ModifiedDate");
                }
            }
        }

        /// <summary>
        /// Like DepartmentID and StartDate, ShiftID is a Key with RoundtripOriginal, so its
        /// original value accompanies an update that changes it.
        /// </summary>
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public byte ShiftID {
            get {
                return this._shiftID;
            }
            set {
                if ((this._shiftID != value)) {
                    this.RaiseDataMemberChanging("ShiftID");
                    this.ValidateProperty("ShiftID", value);
                    this._shiftID = value;
                    this.RaiseDataMemberChanged("ShiftID");
                }
            }
        }
        
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public DateTime StartDate {
            get {
                return this._startDate;
            }
            set {
                // DateTime equality compares ticks only, so a value differing just in Kind counts
                // as unchanged and raises nothing.
                if ((this._startDate != value)) {
                    this.RaiseDataMemberChanging("StartDate");
                    this.ValidateProperty("StartDate", value);
                    this._startDate = value;
                    this.RaiseDataMemberChanged("StartDate");
                }
            }
        }
        
        private bool FilterEmployee(Employee entity) {
            return (entity.EmployeeID == this.EmployeeID);
        }
        
        public override object GetIdentity() {
            // Built in the order department, employee, shift, start date; department 2, employee
            // 7, shift 1 and start date d give (2, 7, 1, d).
            return EntityKey.Create(this._departmentID, this._employeeID, this._shiftID, this._startDate);
        }
    }
    
    /// <summary>
    /// Employee pay history.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/PriteRia.Web")]
    public sealed class EmployeePayHistory : Entity {
        
        /// <summary>
        /// This entity has no ID of its own: its key is EmployeeID plus RateChangeDate, so two pay
        /// records of one employee must differ in RateChangeDate.
        /// </summary>
        private EntityRef<Employee> _employee;
        
        private int _employeeID;
        
        private DateTime _modifiedDate;
        
        private byte _payFrequency;
        
        /// <summary>
        /// Rate and PayFrequency are plain data members, not key parts, so changing them leaves the
        /// identity unchanged.
        /// </summary>
        private decimal _rate;
        
        private DateTime _rateChangeDate;
        
        public EmployeePayHistory() {
        }
        
        /// <summary>
        /// Holds the entity reference that defines the relationship between this entity 
        /// and its related Employee entity.
        /// </summary>
        [Association("Employee_EmployeePayHistory", "EmployeeID", "EmployeeID", IsForeignKey=true)]
        [XmlIgnore()]
        public Employee Employee {
            get {
                if ((this._employee == null)) {
                    this._employee = new EntityRef<Employee>(this, "Employee", this.FilterEmployee);
                }
                return this._employee.Entity;
            }
            set {
                Employee previousValue = this.Employee;
                if ((previousValue != value)) {
                    this.ValidateProperty("Employee", value);
                    if ((previousValue != null)) {
                        this._employee.Entity = null;
                        // The collection kept in step here is EmployeePayHistories.
                        previousValue.EmployeePayHistories.Remove(this);
                    }
                    if ((value != null)) {
                        this.EmployeeID = value.EmployeeID;
                    }
                    else {
                        this.EmployeeID = default(int);
                    }
                    // Stored only after EmployeeID is updated, so the EntityRef's filter and the
                    // foreign key agree when the value is read back.
                    this._employee.Entity = value;
                    if ((value != null)) {
                        value.EmployeePayHistories.Add(this);
                    }
                    this.RaisePropertyChanged("Employee");
                }
            }
        }
        
        /// <summary>
        /// Holds the foreign-key value for this entity's Employee_EmployeePayHistory 
        /// relationship.
        /// </summary>
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public int EmployeeID {
            get {
                return this._employeeID;
            }
            set {
                if ((this._employeeID != value)) {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DateTime ModifiedDate {
            get {
                return this._modifiedDate;
            }
            set {
                if ((this._modifiedDate != value)) {
                    this.RaiseDataMemberChanging("ModifiedDate");
                    this.ValidateProperty("ModifiedDate", value);
                    this._modifiedDate = value;
                    this.RaiseDataMemberChanged("ModifiedDate");
                }
            }
        }
        
        [DataMemberAttribute()]
        public byte PayFrequency {
            get {
                return this._payFrequency;
            }
            set {
                if ((this._payFrequency != value)) {
                    this.RaiseDataMemberChanging("PayFrequency");
                    this.ValidateProperty("PayFrequency", value);
                    this._payFrequency = value;
                    this.RaiseDataMemberChanged("PayFrequency");
                }
            }
        }
        
        [DataMemberAttribute()]
        public decimal Rate {
            get {
                return this._rate;
            }
            set {
                // Decimal comparison is by value, so 10.0 and 10.00 count as equal and assigning
                // one over the other raises no change.
                if ((this._rate != value)) {
                    this.RaiseDataMemberChanging("Rate");
                    this.ValidateProperty("Rate", value);
                    this._rate = value;
                    this.RaiseDataMemberChanged("Rate");
                }
            }
        }
        
        [DataMemberAttribute()]
        [Key()]
        [RoundtripOriginal()]
        public DateTime RateChangeDate {
            get {
                return this._rateChangeDate;
            }
            set {
                // RateChangeDate is a key part, so changing it changes the value GetIdentity
                // builds.
                if ((this._rateChangeDate != value)) {
                    this.RaiseDataMemberChanging("RateChangeDate");
                    this.ValidateProperty("RateChangeDate", value);
                    this._rateChangeDate = value;
                    this.RaiseDataMemberChanged("RateChangeDate");
                }
            }
        }
        
        private bool FilterEmployee(Employee entity) {
            // Compares only EmployeeID, so every pay record of an employee resolves to the same
            // Employee.
            return (entity.EmployeeID == this.EmployeeID);
        }
        
        public override object GetIdentity() {
            // Employee 7 with a rate change on date d gives the key (7, d).
            return EntityKey.Create(this._employeeID, this._rateChangeDate);
        }
    }
}
