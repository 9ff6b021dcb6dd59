using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Velvero {
    // A server method: the reply's rows land in Results.
    public class xRemoteMethod : xMonoBehaviour {
        public string ControllerName;
        public string Name;
        public int PKIDType;
        public int PKID;
        public Action<xRemoteMethod> OnRecvAction;
        public List<xXorStringTable> Results = new List<xXorStringTable>();

        // Each child element of the reply's root is a row, each child of a row a field.
        public void OnRecv(string Text) {
            this.Results.Clear();
            foreach (XElement Row in XElement.Parse(Text).Elements()) {
                xXorStringTable Fields = new xXorStringTable();
                foreach (XElement Field in Row.Elements())
                    Fields[Field.Name.LocalName] = Field.Value;
                this.Results.Add(Fields);
            }
            if (this.OnRecvAction != null)
                this.OnRecvAction(this);
        }
    }
}
