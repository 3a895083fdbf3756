/*
 * Seeds the department table and orders and expands department remote IDs. Setup first runs the
 * base setup, then builds a fixed list chosen by AppConfiguration.Instance.app and hands each
 * entry to SaveItemOnRemoteID. GetOrderedItems sorts by Weight, so list position follows the seed
 * weights. ValidatedRemoteIDs is static and needs no repository instance. It widens a grouped ID
 * into its member IDs, using the same numbers the seed list defines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Database
{
    public class DepartmentRepository : Repository<Department>
    {
        public DepartmentRepository() : base() {}

        public override void Setup() {
            base.Setup();
            var departments = new List<Department>();
            // For ixrovex the same seven names plus "Weitere" appear twice. The first set has
            // Category 12 and RemoteIDs 1–7 and 11. The second set has Category 8 and those same
            // IDs times 1000. Weights run 1–18 without gaps.
            if (AppConfiguration.Instance.app == AppName.ixrovex)
            {
                departments.Add(new Department { Name = "Anlagenbau", Weight = 1, RemoteID = 1, Category = 12 });
                departments.Add(new Department { Name = "Elektrotechnik", Weight = 2, RemoteID = 2, Category = 12 });
                departments.Add(new Department { Name = "Fahrzeugtechnik", Weight = 3, RemoteID = 3, Category = 12 });
                departments.Add(new Department { Name = "Informationstechnik", Weight = 4, RemoteID = 4, Category = 12 });
                departments.Add(new Department { Name = "Aviation", Weight = 5, RemoteID = 5, Category = 12 });
                departments.Add(new Department { Name = "Maschinenbau", Weight = 6, RemoteID = 6, Category = 12 });
                departments.Add(new Department { Name = "Marine", Weight = 7, RemoteID = 7, Category = 12 });
                departments.Add(new Department { Name = "Weitere", Weight = 8, RemoteID = 11, Category = 12 });

                departments.Add(new Department { Name = "Anlagenbau", Weight = 9, RemoteID = 1000, Category = 8 });
                departments.Add(new Department { Name = "Elektrotechnik", Weight = 10, RemoteID = 2000, Category = 8 });
                departments.Add(new Department { Name = "Fahrzeugtechnik", Weight = 11, RemoteID = 3000, Category = 8 });
                departments.Add(new Department { Name = "Informationstechnik", Weight = 12, RemoteID = 4000, Category = 8 });
                departments.Add(new Department { Name = "Aviation", Weight = 13, RemoteID = 5000, Category = 8 });
                departments.Add(new Department { Name = "Maschinenbau", Weight = 14, RemoteID = 6000, Category = 8 });
                departments.Add(new Department { Name = "Marine", Weight = 15, RemoteID = 7000, Category = 8 });
                departments.Add(new Department { Name = "Weitere", Weight = 16, RemoteID = 11000, Category = 8 });

                departments.Add(new Department { Name = "Personal", Weight = 17, RemoteID = 9, Category = 9 });
                departments.Add(new Department { Name = "Backoffice", Weight = 18, RemoteID = 10, Category = 10 });
            }
            else if (AppConfiguration.Instance.app == AppName.mividor)
            {
                // For mividor the Category 12 entries use RemoteIDs 12 to 30 in steps of 3.
                // ValidatedRemoteIDs lists exactly these seven IDs for the value 99.
                departments.Add(new Department { Name = "Elektronik", Weight = 1, RemoteID = 12, Category = 12 });
                departments.Add(new Department { Name = "Antrieb", Weight = 2, RemoteID = 15, Category = 12 });
                departments.Add(new Department { Name = "Karosserie", Weight = 3, RemoteID = 18, Category = 12 });
                departments.Add(new Department { Name = "Gesamtfahrzeug", Weight = 4, RemoteID = 21, Category = 12 });
                departments.Add(new Department { Name = "Fahrwerk", Weight = 5, RemoteID = 24, Category = 12 });
                departments.Add(new Department { Name = "Produktionstechnik", Weight = 6, RemoteID = 27, Category = 12 });
                departments.Add(new Department { Name = "Entwicklungsbegleitende Dienstleistungen", Weight = 7, RemoteID = 30, Category = 12 });

                departments.Add(new Department { Name = "Vertrieb", Weight = 8, RemoteID = 8, Category = 8 });

                departments.Add(new Department { Name = "Personal", Weight = 9, RemoteID = 9, Category = 9 });
                departments.Add(new Department { Name = "Backoffice", Weight = 10, RemoteID = 10, Category = 10 });                
            }
            else
            {
                // Setup cannot seed anything until the app setting names one of the two known
                // apps, so any other value stops it here.
                throw new Exception("Configuration has not been initialized!");
            }

            // Nothing is saved until the whole list is built, so an unknown app value leaves the
            // table without seed rows.
            foreach(Department aDepartment in departments) {
                this.SaveItemOnRemoteID (aDepartment);
            }
        }

        public override List<Department> GetOrderedItems() {
            return this.GetItems ().OrderBy (x => x.Weight).ToList ();
        }

		/// <summary>
		/// Expands grouped IDs and passes all other IDs through unchanged. A null input returns
		/// null, and an empty list returns an empty list. Example for ixrovex: [8, 9] becomes
		/// [1000, 2000, 3000, 4000, 5000, 6000, 7000, 11000, 9]. For any other app, [99, 10]
		/// becomes [12, 15, 18, 21, 24, 27, 30, 10].
		/// </summary>
		public static List<int> ValidatedRemoteIDs(List<int> remoteIDs)
        {
            if (remoteIDs == null)
            {
                return null;
            }
            var validRetVal = new List<int>();
            foreach (int remoteID in remoteIDs)
            {
                if (AppConfiguration.Instance.app == AppName.ixrovex)
                {
                    if (remoteID == 8)
                    {
                        // These four- and five-digit IDs are the ones APIRequestBuilder.RequestMap
                        // recognises by length and sends as faculty[8] with "000" removed.
                        validRetVal.AddRange(new List<int> { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 11000 });
                    }
                    else
                    {
                        validRetVal.Add(remoteID);
                    }
                }
                else if (remoteID == 99)
                {
                    validRetVal.AddRange(new List<int> { 12, 15, 18, 21, 24, 27, 30 });
                }
                else
                {
                    validRetVal.Add(remoteID);
                }
            }
            return validRetVal;
        }
    }
}
