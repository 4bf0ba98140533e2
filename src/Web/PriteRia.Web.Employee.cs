namespace PriteRia.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;


    /// <summary>
    /// The 'Employee' entity.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/PriteRia.Web")]
    public sealed class Employee : Entity
    {
        /// <summary>
        /// Backing fields for the properties below. The association fields start as null and are
        /// created on first read.
        /// </summary>
        private DateTime _birthDate;
        private int _contactID;
        private bool _currentFlag;
        private EntityCollection<Employee> _employee1;
        private EntityRef<Employee> _employee2;
        private EntityCollection<EmployeeAddress> _employeeAddresses;
        private EntityCollection<EmployeeDepartmentHistory> _employeeDepartmentHistories;
        private int _employeeID;
        private EntityCollection<EmployeePayHistory> _employeePayHistories;
        private string _gender;
        private DateTime _hireDate;
        private string _loginID;
        private int? _managerID;
        private string _maritalStatus;
        private DateTime _modifiedDate;
        private string _nationalIDNumber;
        private Guid _rowguid;
        private bool _salariedFlag;
        private short _sickLeaveHours;
        private string _title;
        private short _vacationHours;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Employee"/> class.
        /// </summary>
        public Employee()
        {
        }
        
        /// <summary>
        /// Gets or sets the 'BirthDate' value.
        /// </summary>
        [DataMember()]
        public DateTime BirthDate
        {
            get
            {
                return this._birthDate;
            }
            set
            {
                // Every data setter follows the same order: compare, RaiseDataMemberChanging,
                // ValidateProperty, store, RaiseDataMemberChanged. Setting an equal value does
                // nothing and raises no events. If validation throws, the field keeps its old
                // value.
                if ((this._birthDate != value))
                {
                    this.RaiseDataMemberChanging("BirthDate");
                    this.ValidateProperty("BirthDate", value);
                    this._birthDate = value;
                    this.RaiseDataMemberChanged("BirthDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ContactID' value.
        /// </summary>
        [DataMember()]
        public int ContactID
        {
            get
            {
                return this._contactID;
            }
            set
            {
                if ((this._contactID != value))
                {
                    this.RaiseDataMemberChanging("ContactID");
                    this.ValidateProperty("ContactID", value);
                    this._contactID = value;
                    this.RaiseDataMemberChanged("ContactID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CurrentFlag' value.
        /// </summary>
        [DataMember()]
        public bool CurrentFlag
        {
            get
            {
                return this._currentFlag;
            }
            set
            {
                if ((this._currentFlag != value))
                {
                    this.RaiseDataMemberChanging("CurrentFlag");
                    this.ValidateProperty("CurrentFlag", value);
                    this._currentFlag = value;
                    this.RaiseDataMemberChanged("CurrentFlag");
                }
            }
        }
        
        /// <summary>
        /// Gets the 'Employee1' value.
        /// </summary>
        [Association("Employee_Employee", "EmployeeID", "ManagerID")]
        [XmlIgnoreAttribute()]
        public EntityCollection<Employee> Employee1
        {
            get
            {
                if ((this._employee1 == null))
                {
                    // Employee1 holds the employees whose ManagerID equals this EmployeeID, the
                    // reports of this employee. FilterEmployee1 decides membership.
                    this._employee1 = new EntityCollection<Employee>(this, "Employee1", this.FilterEmployee1, this.AttachEmployee1, this.DetachEmployee1);
                }
                return this._employee1;
            }
        }

        /// <summary>
        /// Employee2 is the manager, found through ManagerID. It is the foreign-key side of the
        /// self-association whose other side is Employee1.
        /// </summary>
        [AssociationAttribute("Employee_Employee", "ManagerID", "EmployeeID", IsForeignKey=true)]
        [XmlIgnoreAttribute()]
        public Employee Employee2
        {
            get
            {
                if ((this._employee2 == null))
                {
                    this._employee2 = new EntityRef<Employee>(this, "Employee2", this.FilterEmployee2);
                }
                return this._employee2.Entity;
            }
            set
            {
                // Both sides are kept in step. The entity is taken out of the old manager's
                // Employee1, ManagerID is rewritten, and then it is added to the new manager's
                // Employee1. Assigning null clears ManagerID to null.
                Employee previous = this.Employee2;
                if ((previous != value))
                {
                    this.ValidateProperty("Employee2", value);
                    if ((previous != null))
                    {
                        // The reference is cleared before Remove. DetachEmployee1 sets Employee2
                        // to null again, and that call then sees no change and stops, which
                        // prevents a loop.
                        this._employee2.Entity = null;
                        previous.Employee1.Remove(this);
                    }
                    if ((value != null))
                    {
                        // ManagerID is set before the entity is added, so FilterEmployee1 on the
                        // new manager accepts it. For example, with a manager whose EmployeeID is
                        // 12, ManagerID becomes 12 first.
                        this.ManagerID = value.EmployeeID;
                    }
                    else
                    {
                        this.ManagerID = default(int?);
                    }
                    // The reference is set before Add. AttachEmployee1 then assigns the same
                    // manager, the values match, and the call ends without recursing.
                    this._employee2.Entity = value;
                    if ((value != null))
                    {
                        value.Employee1.Add(this);
                    }
                    // Only a property-changed event is raised here. The data-member change events
                    // come from the ManagerID setter.
                    this.RaisePropertyChanged("Employee2");
                }
            }
        }
        
        /// <summary>
        /// Gets the 'EmployeeAddresses' value.
        /// </summary>
        [Association("Employee_EmployeeAddress", "EmployeeID", "EmployeeID")]
        [XmlIgnoreAttribute()]
        public EntityCollection<EmployeeAddress> EmployeeAddresses
        {
            get
            {
                if ((this._employeeAddresses == null))
                {
                    // Address rows belong to this employee when their EmployeeID matches this one.
                    // Adding or removing a row sets or clears its Employee reference.
                    this._employeeAddresses = new EntityCollection<EmployeeAddress>(this, "EmployeeAddresses", this.FilterEmployeeAddresses, this.AttachEmployeeAddresses, this.DetachEmployeeAddresses);
                }
                return this._employeeAddresses;
            }
        }
        
        /// <summary>
        /// Gets the 'EmployeeDepartmentHistories' value.
        /// </summary>
        [Association("Employee_EmployeeDepartmentHistory", "EmployeeID", "EmployeeID")]
        [XmlIgnoreAttribute()]
        public EntityCollection<EmployeeDepartmentHistory> EmployeeDepartmentHistories
        {
            get
            {
                if ((this._employeeDepartmentHistories == null))
                {
                    this._employeeDepartmentHistories = new EntityCollection<EmployeeDepartmentHistory>(this, "EmployeeDepartmentHistories", this.FilterEmployeeDepartmentHistories, this.AttachEmployeeDepartmentHistories, this.DetachEmployeeDepartmentHistories);
                }
                return this._employeeDepartmentHistories;
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EmployeeID' value.
        /// </summary>
        [DataMemberAttribute()]
        [EditableAttribute(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginalAttribute()]
        public int EmployeeID
        {
            get
            {
                return this._employeeID;
            }
            set
            {
                // Unlike the data setters, this key setter raises no changing events.
                // Editable(false, AllowInitialValue=true) allows only the first assignment.
                if ((this._employeeID != value))
                {
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaisePropertyChanged("EmployeeID");
                }
            }
        }
        
        /// <summary>
        /// Gets the 'EmployeePayHistories' value.
        /// </summary>
        [Association("Employee_EmployeePayHistory", "EmployeeID", "EmployeeID")]
        [XmlIgnoreAttribute()]
        public EntityCollection<EmployeePayHistory> EmployeePayHistories
        {
            get
            {
                if ((this._employeePayHistories == null))
                {
                    this._employeePayHistories = new EntityCollection<EmployeePayHistory>(this, "EmployeePayHistories", this.FilterEmployeePayHistories, this.AttachEmployeePayHistories, this.DetachEmployeePayHistories);
                }
                return this._employeePayHistories;
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Gender' value.
        /// </summary>
        [RequiredAttribute()]
        [StringLengthAttribute(1)]
        [DataMember()]
        public string Gender
        {
            get
            {
                return this._gender;
            }
            set
            {
                // Gender is required and at most 1 character long. ValidateProperty checks these
                // attributes before the value is stored.
                if ((this._gender != value))
                {
                    this.RaiseDataMemberChanging("Gender");
                    this.ValidateProperty("Gender", value);
                    this._gender = value;
                    this.RaiseDataMemberChanged("Gender");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'HireDate' value.
        /// </summary>
        [DataMember()]
        public DateTime HireDate
        {
            get
            {
                return this._hireDate;
            }
            set
            {
                if ((this._hireDate != value))
                {
                    this.RaiseDataMemberChanging("HireDate");
                    this.ValidateProperty("HireDate", value);
                    this._hireDate = value;
                    this.RaiseDataMemberChanged("HireDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'LoginID' value.
        /// </summary>
        [RequiredAttribute()]
        [StringLengthAttribute(256)]
        [DataMember()]
        public string LoginID
        {
            get
            {
                return this._loginID;
            }
            set
            {
                // LoginID is required and may be at most 256 characters.
                if ((this._loginID != value))
                {
                    this.RaiseDataMemberChanging("LoginID");
                    this.ValidateProperty("LoginID", value);
                    this._loginID = value;
                    this.RaiseDataMemberChanged("LoginID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ManagerID' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginalAttribute()]
        public int? ManagerID
        {
            get
            {
                return this._managerID;
            }
            set
            {
                // This is a nullable comparison. Null to null counts as no change, while null to 5
                // or 5 to null counts as a change.
                if ((this._managerID != value))
                {
                    this.RaiseDataMemberChanging("ManagerID");
                    this.ValidateProperty("ManagerID", value);
                    this._managerID = value;
                    this.RaiseDataMemberChanged("ManagerID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'MaritalStatus' value.
        /// </summary>
        [RequiredAttribute()]
        [StringLengthAttribute(1)]
        [DataMember()]
        public string MaritalStatus
        {
            get
            {
                return this._maritalStatus;
            }
            set
            {
                // MaritalStatus is required and at most 1 character long.
                if ((this._maritalStatus != value))
                {
                    this.RaiseDataMemberChanging("MaritalStatus");
                    this.ValidateProperty("MaritalStatus", value);
                    this._maritalStatus = value;
                    this.RaiseDataMemberChanged("MaritalStatus");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ModifiedDate' value.
        /// </summary>
        [DataMember()]
        public DateTime ModifiedDate
        {
            get
            {
                return this._modifiedDate;
            }
            set
            {
                if ((this._modifiedDate != value))
                {
                    this.RaiseDataMemberChanging("ModifiedDate");
                    this.ValidateProperty("ModifiedDate", value);
                    this._modifiedDate = value;
                    this.RaiseDataMemberChanged("ModifiedDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'NationalIDNumber' value.
        /// </summary>
        [RequiredAttribute()]
        [StringLengthAttribute(15)]
        [DataMember()]
        public string NationalIDNumber
        {
            get
            {
                return this._nationalIDNumber;
            }
            set
            {
                // NationalIDNumber is required and may be at most 15 characters.
                if ((this._nationalIDNumber != value))
                {
                    this.RaiseDataMemberChanging("NationalIDNumber");
                    this.ValidateProperty("NationalIDNumber", value);
                    this._nationalIDNumber = value;
                    this.RaiseDataMemberChanged("NationalIDNumber");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'rowguid' value.
        /// </summary>
        [DataMember()]
        public Guid rowguid
        {
            get
            {
                return this._rowguid;
            }
            set
            {
                if ((this._rowguid != value))
                {
                    this.RaiseDataMemberChanging("rowguid");
                    this.ValidateProperty("rowguid", value);
                    this._rowguid = value;
                    this.RaiseDataMemberChanged("rowguid");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'SalariedFlag' value.
        /// </summary>
        [DataMember()]
        public bool SalariedFlag
        {
            get
            {
                return this._salariedFlag;
            }
            set
            {
                if ((this._salariedFlag != value))
                {
                    this.RaiseDataMemberChanging("SalariedFlag");
                    this.ValidateProperty("SalariedFlag", value);
                    this._salariedFlag = value;
                    this.RaiseDataMemberChanged("SalariedFlag");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'SickLeaveHours' value.
        /// </summary>
        [DataMember()]
        public short SickLeaveHours
        {
            get
            {
                return this._sickLeaveHours;
            }
            set
            {
                if ((this._sickLeaveHours != value))
                {
                    this.RaiseDataMemberChanging("SickLeaveHours");
                    this.ValidateProperty("SickLeaveHours", value);
                    this._sickLeaveHours = value;
                    this.RaiseDataMemberChanged("SickLeaveHours");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Title' value.
        /// </summary>
        [RequiredAttribute()]
        [StringLengthAttribute(50)]
        [DataMember()]
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                // Title is required and at most 50 characters. It is the property behind the
                // "Contains Assistant" start-up filter.
                if ((this._title != value))
                {
                    this.RaiseDataMemberChanging("Title");
                    this.ValidateProperty("Title", value);
                    this._title = value;
                    this.RaiseDataMemberChanged("Title");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'VacationHours' value.
        /// </summary>
        [DataMember()]
        public short VacationHours
        {
            get
            {
                return this._vacationHours;
            }
            set
            {
                if ((this._vacationHours != value))
                {
                    this.RaiseDataMemberChanging("VacationHours");
                    this.ValidateProperty("VacationHours", value);
                    this._vacationHours = value;
                    this.RaiseDataMemberChanged("VacationHours");
                }
            }
        }
        
        /// <summary>
        /// Called when an entity is added to the 'Employee1' collection.
        /// </summary>
        /// <param name="entity">Entity being added.</param>
        private void AttachEmployee1(Employee entity)
        {
            // Adding to Employee1 goes through Employee2, which also sets ManagerID and moves the
            // entity out of its old manager's collection.
            entity.Employee2 = this;
        }

        /// <summary>
        /// Called when an entity is removed from the 'Employee1' collection.
        /// </summary>
        /// <param name="entity">Entity being removed.</param>
        private void DetachEmployee1(Employee entity)
        {
            // Removing from Employee1 clears the manager reference, which also sets ManagerID to
            // null.
            entity.Employee2 = null;
        }

        /// <summary>
        /// Determines whether a given 'Employee' should be in the 'Employee1' collection.
        /// </summary>
        /// <param name="entity">Attempted entity for the collection.</param>
        private bool FilterEmployee1(Employee entity)
        {
            // An employee with a null ManagerID never matches, because an int? that is null is
            // never equal to an int.
            return (entity.ManagerID == this.EmployeeID);
        }

        /// <summary>
        /// Determines whether a given 'Employee' should be in the 'Employee2' collection.
        /// </summary>
        /// <param name="entity">Attempted entity for the collection.</param>
        private bool FilterEmployee2(Employee entity)
        {
            // If ManagerID is null, no employee matches, and Employee2 stays null.
            return (entity.EmployeeID == this.ManagerID);
        }

        /// <summary>
        /// Called when an entity is added to the 'EmployeeAddresses' collection.
        /// </summary>
        /// <param name="entity">Entity being added.</param>
        private void AttachEmployeeAddresses(EmployeeAddress entity)
        {
            entity.Employee = this;
        }

        /// <summary>
        /// Called when an entity is removed from the 'EmployeeAddresses' collection.
        /// </summary>
        /// <param name="entity">Entity being removed.</param>
        private void DetachEmployeeAddresses(EmployeeAddress entity)
        {
            entity.Employee = null;
        }

        /// <summary>
        /// Determines whether a given 'EmployeeAddress' should be in the 'EmployeeAddresses' collection.
        /// </summary>
        /// <param name="entity">Attempted entity for the collection.</param>
        private bool FilterEmployeeAddresses(EmployeeAddress entity)
        {
            return (entity.EmployeeID == this.EmployeeID);
        }

        /// <summary>
        /// Called when an entity is added to the 'EmployeeDepartmentHistories' collection.
        /// </summary>
        /// <param name="entity">Entity being added.</param>
        private void AttachEmployeeDepartmentHistories(EmployeeDepartmentHistory entity)
        {
            entity.Employee = this;
        }

        /// <summary>
        /// Called when an entity is removed from the 'EmployeeDepartmentHistories' collection.
        /// </summary>
        /// <param name="entity">Entity being removed.</param>
        private void DetachEmployeeDepartmentHistories(EmployeeDepartmentHistory entity)
        {
            entity.Employee = null;
        }

        /// <summary>
        /// Determines whether a given 'EmployeeDepartmentHistory' should be in the 'EmployeeDepartmentHistories' collection.
        /// </summary>
        /// <param name="entity">Attempted entity for the collection.</param>
        private bool FilterEmployeeDepartmentHistories(EmployeeDepartmentHistory entity)
        {
            return (entity.EmployeeID == this.EmployeeID);
        }

        /// <summary>
        /// Called when an entity is added to the 'EmployeePayHistories' collection.
        /// </summary>
        /// <param name="entity">Entity being added.</param>
        private void AttachEmployeePayHistories(EmployeePayHistory entity)
        {
            entity.Employee = this;
        }

        /// <summary>
        /// Called when an entity is removed from the 'EmployeePayHistories' collection.
        /// </summary>
        /// <param name="entity">Entity being removed.</param>
        private void DetachEmployeePayHistories(EmployeePayHistory entity)
        {
            entity.Employee = null;
        }

        /// <summary>
        /// Determines whether a given 'EmployeePayHistory' should be in the 'EmployeePayHistories' collection.
        /// </summary>
        /// <param name="entity">Attempted entity for the collection.</param>
        private bool FilterEmployeePayHistories(EmployeePayHistory entity)
        {
            return (entity.EmployeeID == this.EmployeeID);
        }
        
        /// <summary>
        /// Returns the value of the identity property for this object.
        /// </summary>
        /// <returns>An <see cref="object"/> containing the value of the 
        /// identity property of this object.</returns>
        public override object GetIdentity()
        {
            // The identity is the EmployeeID key, so two instances with the same EmployeeID count
            // as the same entity in the entity set.
            return this._employeeID;
        }
    }
}
