/*
 * Builds one AutoMapper mapper from the listed DTO-to-model maps and publishes it through the
 * static Mapper property. Configure must run before any code reads Mapper, which stays null until
 * then, and calling it again replaces the mapper.
 */
using AutoMapper;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Configuration;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using ZALDATIX.ERP.UI.Shared.Model.Parameters;
using ZALDATIX.ERP.UI.Shared.Model.Studies;

namespace ZALDATIX.ERP.UI.Shared.Configuration
{
    /// <summary>
    /// Maps the service's DTOs to the client's models and back.
    /// </summary>
    public static class AutoMapperConfiguration
    {
        public static IMapper Mapper { get; private set; }

        public static void Configure()
        {
            var configuration = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<ConstructionToList, BConstructionToList>();
                // ReverseMap adds the model-to-DTO map so edited models can be sent back, while
                // list types such as ConstructionToList map only towards the client.
                cfg.CreateMap<ConstructionReportStaffToEdit, BConstructionReportStaffToEdit>().ReverseMap();
                cfg.CreateMap<ConstructionReportEquipmentToEdit, BConstructionReportEquipmentToEdit>().ReverseMap();
                cfg.CreateMap<ConstructionReportSupplyToEdit, BConstructionReportSupplyToEdit>().ReverseMap();
                cfg.CreateMap<ExpenseReportToEdit, BExpenseReportToEdit>().ReverseMap();
                cfg.CreateMap<TransactionToList, BTransactionToList>();
                cfg.CreateMap<TransactionToEdit, BTransactionToEdit>().ReverseMap();
                cfg.CreateMap<QuotationToList, BQuotationToList>();
                // BQuotationToEdit.IsLoaded has no counterpart in QuotationToEdit, so the map is
                // told to leave it alone.
                cfg.CreateMap<QuotationToEdit, BQuotationToEdit>()
                    .ForMember(d => d.IsLoaded, o => o.Ignore())
                    .ReverseMap();
                cfg.CreateMap<WorkerToEdit, BWorkerToEdit>().ReverseMap();
                cfg.CreateMap<ArticleToEdit, BArticleToEdit>().ReverseMap();
                cfg.CreateMap<LDAPUserEntry, BLDAPUserEntry>();
            });
            Mapper = configuration.CreateMapper();
        }
    }
}
