/*
 * Declares account operations: sub-admin upkeep, sign-up, login, password change and reset, OTP
 * send and verify, state, city and industry binding, profile reads and updates, and lookup lists.
 * Most members return a string, and only some are asynchronous, so each signature must be checked
 * before awaiting. Most members identify a user by a long registration id, but SetPassword and
 * CheckResetLinkAvailabitity take a Guid and ResetPassword takes only an email.
 */
using TalvoNor.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.Login
{
    public interface ILogin
    {
        Task<string> AddSubAdmin(TalvoNor.DatabaseModels.Registration registration, long RegistrationID);
        string ListOfSubAdmin();
        Task<string> UpdateSubAdmin(TalvoNor.DatabaseModels.Registration registration, long RegistrationID);
        Task<string> UpdateSubAdminProfile(TalvoNor.DatabaseModels.Registration registration, long RegistrationID);
        /// <summary>
        /// Both ids are long, so swapping the target UserId and the LoginUserId compiles.
        /// </summary>
        Task<string> DeleteSubAdmin(long UserId, long LoginUserId);
        string UserRegistration(TalvoNor.DatabaseModels.UserRegistration registration);
        string CheckUser(string userData);
        string Login(string EmailId, string Password);
        string ChangePassword(string OldPassword, string NewPassword, long RegistrationID);
        string SendOTP(string MobileNumber, int type);
        Task<string> AddeUser(string Name, string LastName, string Mobile, string Email, string Password, string ReferralCode);
        string profileuser(string Name, string LastName, string Email, string Password);
        string WebsiteUserLogin(string EmailId, string Password);
        string ResetPassword(string EmailId);
        /// <summary>
        /// Keyed by Guid, the same kind of id CheckResetLinkAvailabitity takes.
        /// SetPasswordforMobile below takes a long id.
        /// </summary>
        string SetPassword(string Password, Guid ID);
        string SetPasswordforMobile(string Password, long ID);
        string UserStateBind(long RegistrationId, int StateId);
        string UserCityBind(long RegistrationId, int CityId);
        /// <summary>
        /// StateId and CityId are ints, while CategoriesId and IndustryId arrive as strings.
        /// </summary>
        string UserIndustryBinding(long RegistrationId, int StateId, int CityId, string CategoriesId, string IndustryId, int ProfileType);
        string UpdatePassword(long RegistrationID, string Password);
        string ReChangePassword(string OldPassword, string NewPassword, long RegistrationID);
        string GetUserById(long RegistrationID);
        bool CheckResetLinkAvailabitity(Guid Id);

        Task<string> GetDataById(long RegistrationID);
        Task<string> GeteditDataById(long RegistrationId);
        Task<string> Update(TalvoNor.DatabaseModels.Userdetail data, long LoginUserId);
        /// <summary>
        /// Returns void, so it reports no result, unlike the string-returning members.
        /// </summary>
        void MapFileUrl(long UserId, List<Tuple<string, string>> FileUrlData);

        /// <summary>
        /// The OTP is an int, and Type is passed with it, as in VerifyOtpChangePass and ResendOtp.
        /// </summary>
        Task<string> VerifyOtp(long RegistrationId, int OTP, int Type);
        Task<string> VerifyOtpChangePass(long RegistrationId, int OTP, int Type);
        Task<string> ResendOtp(long RegistrationId, int Type);
        string UserDetailById(long RegistrationID);

        //common
        string UserStatusList();
        string GenderList();
        string FeedTypeByEnum();
        string CategoryList();

    }
}
