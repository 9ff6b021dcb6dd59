using System.Collections.Generic;

namespace Velvero {
    public class xAction : xMonoBehaviour {
        public enum eType { None, Start, OnClick }

        public eType Type;
        public string Title = "";
        public List<xActionParam> Params = new List<xActionParam>();

        public void Start() {
            OnAction(eType.Start);
        }

        // The message xActionTrigger sends.
        public void OnClick() {
            OnAction(eType.OnClick);
        }

        // Each step runs in order when Type is this action's Type; a None action runs only as a Finish or from code.
        public void OnAction(eType Type) {
            if (Type != this.Type || this.Params == null)
                return;
            foreach (xActionParam Param in this.Params)
                Param.OnAction(this);
        }
    }
}
