// Stand-in for the ERP server: its data, seeded at start and changed in memory by the services.
using System;
using System.Collections.Generic;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Enum;

namespace ErpServices
{
    public class User
    {
        public int Id;
        public string UserName;
        public string Password;
        public string Sid;
        public int WorkerId;
        public int GroupId;
        public string GroupName;
        public ApplicationRights Rights;
    }

    public class Worker
    {
        public int Id;
        public int CompanyId;
        public string FirstName;
        public string LastName;
        public int? UserId;
        public bool IsActive;
        public int[] TransactionIds;
    }

    public class Construction
    {
        public int TransactionId;
        public int CompanyId;
        public string Code;
        public string Title;
        public int State;
    }

    public class Article
    {
        public int Id;
        public int CompanyId;
        public string Name;
        public int Category;
        public bool IsActive;
    }

    public class ExpenseCategory
    {
        public int Id;
        public int CompanyId;
        public string Name;
    }

    public class ExpenseReport
    {
        public ExpenseReportToEdit Report;
        public bool IsChecked;
        public bool IsExported;
    }

    /// <summary>
    /// The server's data; every access holds the lock on the instance.
    /// </summary>
    public class Data
    {
        public const int CompanyId = 1;

        public List<User> Users = new List<User>();
        public List<Worker> Workers = new List<Worker>();
        public List<Construction> Constructions = new List<Construction>();
        public List<ZoneToList> Zones = new List<ZoneToList>();
        public List<Article> Articles = new List<Article>();
        public List<ProviderToList> Providers = new List<ProviderToList>();
        public List<ExpenseCategory> ExpenseCategories = new List<ExpenseCategory>();
        public List<ConstructionReportStaffToEdit> StaffReports = new List<ConstructionReportStaffToEdit>();
        public List<ConstructionReportEquipmentToEdit> EquipmentReports = new List<ConstructionReportEquipmentToEdit>();
        public List<ConstructionReportSupplyToEdit> SupplyReports = new List<ConstructionReportSupplyToEdit>();
        public List<ExpenseReport> ExpenseReports = new List<ExpenseReport>();

        private int _lastId = 1000;

        public int NewId() => ++_lastId;

        /// <summary>
        /// One company, its users, workers, constructions and lists, and reports of the last two weekdays before today.
        /// </summary>
        public static Data Seed(DateTime today)
        {
            var lastDay = PreviousWeekday(today);
            var dayBefore = PreviousWeekday(lastDay);
            var data = new Data();

            data.Users.Add(new User { Id = 1, UserName = "jdupont", Password = "chantier", Sid = "S-1-5-21-1004336348-1177238915-682003330-1001", WorkerId = 1, GroupId = 1, GroupName = "Chefs de chantier", Rights = ApplicationRights.None });
            data.Users.Add(new User { Id = 2, UserName = "mmartin", Password = "tablette", WorkerId = 2, GroupId = 2, GroupName = "Ouvriers", Rights = ApplicationRights.None });

            data.Workers.Add(new Worker { Id = 1, CompanyId = CompanyId, FirstName = "Jean", LastName = "Dupont", UserId = 1, IsActive = true, TransactionIds = new[] { 100, 101 } });
            data.Workers.Add(new Worker { Id = 2, CompanyId = CompanyId, FirstName = "Marie", LastName = "Martin", UserId = 2, IsActive = true, TransactionIds = new[] { 100 } });
            data.Workers.Add(new Worker { Id = 3, CompanyId = CompanyId, FirstName = "Paul", LastName = "Bernard", IsActive = true, TransactionIds = new[] { 100, 102 } });
            data.Workers.Add(new Worker { Id = 4, CompanyId = CompanyId, FirstName = "Luc", LastName = "Petit", IsActive = false, TransactionIds = new[] { 100 } });
            data.Workers.Add(new Worker { Id = 5, CompanyId = CompanyId, FirstName = "Karim", LastName = "Benali", IsActive = true, TransactionIds = new[] { 101 } });

            // States: 1 in study, 2 planned, 4 in progress, 8 finished
            data.Constructions.Add(new Construction { TransactionId = 100, CompanyId = CompanyId, Code = "CH-2026-001", Title = "Résidence Les Tilleuls", State = 4 });
            data.Constructions.Add(new Construction { TransactionId = 101, CompanyId = CompanyId, Code = "CH-2026-002", Title = "Extension école Jules Ferry", State = 4 });
            data.Constructions.Add(new Construction { TransactionId = 102, CompanyId = CompanyId, Code = "CH-2025-014", Title = "Pont de la Gare", State = 8 });
            data.Constructions.Add(new Construction { TransactionId = 103, CompanyId = CompanyId, Code = "CH-2027-001", Title = "Gymnase municipal", State = 2 });

            data.Zones.Add(new ZoneToList { Id = 1, Name = "Gros œuvre" });
            data.Zones.Add(new ZoneToList { Id = 2, Name = "Toiture" });
            data.Zones.Add(new ZoneToList { Id = 3, Name = "Façade" });

            // Categories: 1 equipment, 4 supply
            data.Articles.Add(new Article { Id = 10, CompanyId = CompanyId, Name = "Mini-pelle 2,5 t", Category = 1, IsActive = true });
            data.Articles.Add(new Article { Id = 11, CompanyId = CompanyId, Name = "Échafaudage roulant", Category = 1, IsActive = true });
            data.Articles.Add(new Article { Id = 12, CompanyId = CompanyId, Name = "Bétonnière 350 L", Category = 1, IsActive = false });
            data.Articles.Add(new Article { Id = 20, CompanyId = CompanyId, Name = "Ciment CEM II 35 kg", Category = 4, IsActive = true });
            data.Articles.Add(new Article { Id = 21, CompanyId = CompanyId, Name = "Parpaing 20x20x50", Category = 4, IsActive = true });
            data.Articles.Add(new Article { Id = 22, CompanyId = CompanyId, Name = "Sable 0/4", Category = 4, IsActive = false });

            data.Providers.Add(new ProviderToList { Id = 1, Name = "Loxam" });
            data.Providers.Add(new ProviderToList { Id = 2, Name = "Point.P" });
            data.Providers.Add(new ProviderToList { Id = 3, Name = "Kiloutou" });

            data.ExpenseCategories.Add(new ExpenseCategory { Id = 1, CompanyId = CompanyId, Name = "Repas" });
            data.ExpenseCategories.Add(new ExpenseCategory { Id = 2, CompanyId = CompanyId, Name = "Carburant" });
            data.ExpenseCategories.Add(new ExpenseCategory { Id = 3, CompanyId = CompanyId, Name = "Péage" });

            foreach (var day in new[] { dayBefore, lastDay })
            {
                data.StaffReports.Add(new ConstructionReportStaffToEdit { ReportId = data.NewId(), TransactionId = 100, InputDate = day, WorkerId = 1, ZoneId = 1, Hours = 8, UserId = 1 });
                data.StaffReports.Add(new ConstructionReportStaffToEdit { ReportId = data.NewId(), TransactionId = 100, InputDate = day, WorkerId = 3, ZoneId = 2, Hours = 7.5m, Comment = "Pose des liteaux", UserId = 1 });
            }
            data.StaffReports.Add(new ConstructionReportStaffToEdit { ReportId = data.NewId(), TransactionId = 101, InputDate = lastDay, WorkerId = 5, ZoneId = 3, Hours = 8, UserId = 1 });
            data.EquipmentReports.Add(new ConstructionReportEquipmentToEdit { ReportId = data.NewId(), TransactionId = 100, InputDate = lastDay, ArticleId = 10, Duration = 8, Quantity = 1, Rented = true, ProviderName = "Loxam", DocRef = "BL-24518", UnitPrice = 245, Amount = 245, UserId = 1 });
            data.EquipmentReports.Add(new ConstructionReportEquipmentToEdit { ReportId = data.NewId(), TransactionId = 100, InputDate = lastDay, ArticleId = 11, Duration = 8, Quantity = 2, UserId = 1 });
            data.SupplyReports.Add(new ConstructionReportSupplyToEdit { ReportId = data.NewId(), TransactionId = 100, InputDate = lastDay, ArticleId = 20, ProviderName = "Point.P", DocRef = "BL-77802", QuantityUnit = "sac", UnitPrice = 6.9m, Quantity = 20, UserId = 1 });
            data.ExpenseReports.Add(new ExpenseReport
            {
                Report = new ExpenseReportToEdit { Id = data.NewId(), CompanyId = CompanyId, TransactionId = 100, WorkerId = 1, WorkerUserId = 1, InputUserId = 1, Date = lastDay, ExpenseCategoryId = 1, AmountHT = 14.5m, AmountVAT = 1.45m, Comment = "Déjeuner" }
            });
            data.ExpenseReports.Add(new ExpenseReport
            {
                Report = new ExpenseReportToEdit { Id = data.NewId(), CompanyId = CompanyId, TransactionId = 100, WorkerId = 1, WorkerUserId = 1, InputUserId = 1, Date = lastDay, ExpenseCategoryId = 2, AmountHT = 60, AmountVAT = 12, Comment = "Plein du fourgon" },
                IsChecked = true
            });

            return data;
        }

        private static DateTime PreviousWeekday(DateTime day)
        {
            do
            {
                day = day.AddDays(-1);
            }
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday);
            return day;
        }
    }
}
