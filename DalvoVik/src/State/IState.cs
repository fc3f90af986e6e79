/*
 * Declares upkeep for states and cities. Adds, updates and single reads are asynchronous and
 * return strings. Deletes and lists are synchronous, and the two paged queries return a string
 * paired with an int. State and city ids are int, while login user ids are long.
 */
using TalvoNor.ViewModels;
using System;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.State
{
    public interface IState
    {
        Task<string> AddState(TalvoNor.DatabaseModels.States State, long LoginUserId);
        Task<string> UpdateState(TalvoNor.DatabaseModels.States State, long LoginUserId);
        /// <summary>
        /// Shares its signature with GetStateById below.
        /// </summary>
        Task<string> GetDataById(int StateId);
        Task<string> GetStateById(int StateId);
        /// <summary>
        /// Synchronous, although the add and update members are asynchronous.
        /// </summary>
        string DeleteState(long LoginUserID, int StateId);
        string ListOfState();
        Task<Tuple<string, int>> GetStateData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<string> AddCity(TalvoNor.DatabaseModels.City City, long LoginUserId);
        Task<string> UpdateCity(TalvoNor.DatabaseModels.City City, long LoginUserId);
        Task<string> GetCityById(int CityId);
        string DeleteCity(long LoginUserID, int CityId);
        string ListOfCity();
        /// <summary>
        /// Has the same signature as ListOfCityByState below.
        /// </summary>
        string ListOfCityByStateId(int StateId);
        string ListOfCityByState(int StateId);
        Task<Tuple<string, int>> GetCityData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
    }
}
