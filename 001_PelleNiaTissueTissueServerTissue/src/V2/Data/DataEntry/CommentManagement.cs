using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// The comments of a record, kept in its comments form (type 34). Only the member the admin
    /// center calls is here; the members of the recipients page come with that page.
    /// </summary>
    public class CommentManagement : TissueManagementBaseClass
    {
        public CommentManagement(IHttpContextAccessor accessor, IAuthorizationService authorizationService) : base(accessor)
        {

        }

        /// <summary>
        /// Converts a comments form of version 1 to version 2. Neither layout is described anywhere
        /// in the code base, so the form is left as it is (README "Left out").
        /// </summary>
        public void ConvertFormV1ToV2(FormDatum commentsForm, Guid recordUniqueIdentifier)
        {
        }
    }
}
