/*
 * Maintains lines through LineDAO and passes on the bool each DAO write returns. It opens no
 * NHHelper transaction and logs nothing. Its own work is cleaning SectionStart and Terminus before
 * writes and searches.
 */
using Logistics.DAL.InfoManage;
using Logistics.DAL;
using Logistics.Model.InfoManage;
using System.Data;
using Logistics.Utility;
using Logistics.Model.Authority;

namespace Logistics.BusinessFacade.InfoManage
{
    public class LineMgr
    {
        public bool Insert(LineEntity lineData)
        {
            LineDAO accessor = new LineDAO();
            // The cleaned values are written back onto lineData, so the caller's entity changes
            // too.
            lineData.SectionStart = CleanString.CleanInput(lineData.SectionStart, 100);
            lineData.Terminus = CleanString.CleanInput(lineData.Terminus, 100);
            return accessor.Insert(lineData);
        }

        public bool Update(LineEntity lineData)
        {
            LineDAO accessor = new LineDAO();
            lineData.SectionStart = CleanString.CleanInput(lineData.SectionStart, 100);
            lineData.Terminus = CleanString.CleanInput(lineData.Terminus, 100);
            return accessor.Update(lineData);
        }

        public bool Delete(int PKID)
        {
            LineDAO accessor = new LineDAO();
            // The key goes to the DAO as given. The bool result comes straight from
            // LineDAO.Delete.
            return accessor.Delete(PKID);
        }

        public LineEntity GetLine(int PKID)
        {
            LineDAO accessor = new LineDAO();
            return accessor.GetLine(PKID);
        }

        public DataSet FindLine(string sectionStart,string terminus)
        {
            LineDAO accessor = new LineDAO();

            sectionStart = CleanString.CleanInput(sectionStart,100);
            // A filter that is empty after cleaning becomes null before FindLine. For example, a
            // search by terminus alone passes sectionStart as null.
            sectionStart = sectionStart.Length <=0 ? null : sectionStart;
            terminus = CleanString.CleanInput(terminus,100);
            terminus = terminus.Length <=0 ? null : terminus;

            return accessor.FindLine(sectionStart,terminus);
        }
    }
}
