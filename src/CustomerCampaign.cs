/*
 * Enrollment of one publisher's customer in a campaign, identified by PublisherId and
 * PublisherCustomerId. Mechanics, permission and track period are all optional. It has creation,
 * start and soft-delete times. CreatedAt is declared here even though ICreatedEntity is not
 * implemented.
 */
using System;
using Core.Storage;

namespace Campaign.Storage
{
    public class CustomerCampaign : IUniqueIdentifiableEntity, IDeletedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Campaign mechanics enroll date, and mechanics (offer) startup date.
        /// </summary>
        public DateTime StartedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public Guid PublisherId { get; set; }

        public string PublisherCustomerId { get; set; }

        public Guid CampaignId { get; set; }

        /// <summary>
        /// Nullable, so an enrollment can exist without mechanics. In that case the
        /// CampaignMechanics navigation has nothing to load.
        /// </summary>
        public Guid? CampaignMechanicsId { get; set; }

        public virtual Campaign Campaign { get; set; }

        public virtual CampaignMechanics CampaignMechanics { get; set; }

        public CustomerCampaignPermission? Permission { get; set; }

        public Guid? CampaignTrackPeriodId { get; set; }

        public virtual CampaignTrackPeriod CampaignTrackPeriod { get; set; }
    }
}
