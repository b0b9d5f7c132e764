/*
 * Holds a truck type with an int key, a name and a state string. It has no Equals override, so
 * instances compare by reference.
 */
namespace Logistics.Model.InfoManage
{
    public class TruckTypeEntity
    {
        private int _PKID;
        private string _state;
        private string _name;
        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
