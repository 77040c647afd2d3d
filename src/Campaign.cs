using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage
{
    public class Campaign : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity, INamedEntity, IEntityWithDescription
    {
        public Guid Id { get; set; }

        public CampaignType Type { get; set; }

        /// <summary>
        /// Campaign object scope.
        /// </summary>
        public CampaignObjectType ObjectType { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public string Code { get; set; }

        public string Currency { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Campaign start date in MSK timezone
        /// </summary>
        public DateTime StartedAt { get; set; }

        /// <summary>
        /// Campaign end date in MSK timezone
        /// </summary>
        public DateTime FinishedAt { get; set; }
        /// <summary>
        /// Hierarchical marked up promotion name ready for usage on the app side.
        /// </summary>
        public string ProductsTitle { get; set; }
        /// <summary>
        /// Hierarchical marked up promotion products description ready for usage on the app side.
        /// </summary>
        public string ProductsDescription { get; set; }

        public string MarkupTags { get; set; }

        public string Images { get; set; }

        [Obsolete("Use Images")]
        public string ImagesOld { get; set; }

        /// <summary>
        /// Выполняет сопоставление по имени продавца, является устаревшим.
        /// </summary>
        public string[] Retailers { get; set; }

        /// <summary>
        /// Applicable Inn
        /// </summary>
        public string[] OnlyForInns { get; set; }

        /// <summary>
        /// Non applicable Inn
        /// </summary>
        public string[] ExceptForInns { get; set; }

        /// <summary>
        /// Retailer ids to include, if present - will override Inn based filters
        /// </summary>
        public Guid[] IncludeRetailerIds { get; set; }

        /// <summary>
        /// Retailer ids to exclude, if present - will override Inn based filters
        /// </summary>
        public Guid[] ExcludeRetailerIds { get; set; }

        /// <summary>
        /// Retailers Groups Ids to include, if present - will override  filters and other ids
        /// </summary>
        public Guid[] IncludeRetailersGroupsIds { get; set; }

        /// <summary>
        /// Retailers Groups Ids to exclude, if present - will override  filters and other ids
        /// </summary>
        public Guid[] ExcludeRetailersGroupsIds { get; set; }
        /// <summary>
        /// Retailer names to include for given campaign, if set - will override any retailers filters/ids
        /// </summary>
        public string[] IncludeRetailNames { get; set; }
        /// <summary>
        /// Retailer names to exclude for given campaign, if set - will override any retailers filters/ids
        /// </summary>
        public string[] ExcludeRetailNames { get; set; }

        /// <summary>
        /// Determines additional validator to be called on track. Can be used to filter out anomaly spikes in registrations, etc.
        /// </summary>
        public AdditionalCampaignValidator[] AdditionalValidators { get; set; }

        public ICollection<CampaignKktList> OnlyForKktLists { get; set; }

        public ICollection<ExceptedCampaignKktList> ExceptForKktLists { get; set; }

        public CampaignStatus Status { get; set; }

        public Guid? OwnerId { get; set; }

        public Guid? BrandId { get; set; }

        public string SwitchPeriod { get; set; }

        public string MechanicsSwitchDefinition { get; set; }

        public string AdditionalRewards { get; set; }

        public CampaignConstraints Constraints { get; set; }

        public ICollection<CampaignMechanics> CampaignMechanics { get; set; }

        public ICollection<Track> Tracks { get; set; }

        public ICollection<CampaignFacetGroup> CampaignFacetGroups { get; set; }

        public ICollection<CampaignAdditionalGroup> CampaignAdditionalGroups { get; set; }

        public ICollection<PublisherCampaign> PublisherCampaigns { get; set; }

        public ICollection<CustomerCampaign> CustomerCampaigns { get; set; }

        public ICollection<CampaignAcceptGroup> CampaignAcceptGroups { get; set; }

        public CampaignOwner Owner { get; set; }

        public Brand Brand { get; set; }

        public CampaignGroup CampaignGroup { get; set; }

        public CampaignGroupItem CampaignGroupItem { get; set; }

        public ICollection<CampaignCampaignTag> CampaignCampaignTags { get; set; }

        public ICollection<CampaignTrackPeriod> TrackPeriods { get; set; }

        /// <summary>
        /// Запрет на участие в акции для чеков, выставленных для юридических лиц.
        /// </summary>
        public bool IsReceiptArbitrageDisabled { get; set; }

        /// <summary>
        /// Budget in kopeck.
        /// Nullable for safe migration.
        /// </summary>
        public long? Budget { get; set; } = 0L;

        /// <summary>
        /// Спонсирование
        /// </summary>
        public long? BudgetSpent { get; set;  } = 0L;

        public bool? IsAvailableForAll { get; set; } = true;

        public CampaignTaxationType[] TaxationTypes { get; set; } = Array.Empty<CampaignTaxationType>();
    }
}
