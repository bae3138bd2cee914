/*
 * Wraps SearchUNameService, turning the Ok field of its result into a bool.
 */
using System;
using BrariVio;


namespace RenmeLio
{
    public class SearchUNameManger
    {
        private SearchUNameService searchuname = new SearchUNameService();

        public Boolean SearchOk(String uname)
        {
            int ok = searchuname.SearchUName(uname).Ok;
            // Unlike the other managers, an Ok of 0 returns true, and any nonzero value returns
            // false.
            if (ok == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
