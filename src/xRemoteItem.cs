using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// xRemotexxx -> Server Message Field
/// </summary>
namespace Velvero
{
    /// <summary>
    /// 서버에 아이템 정보를 쉽게 헤더 구성하기 위함.
    /// 현재타입 -> [HttpPost]Controller.Parser에서 자동으로 클래스 타입 필드를 헤더로 구성함.
    /// </summary>
    [Serializable]
    public class xRemoteItem : xRemoteResult
    {
        /// <summary>
        /// 서버에서 설정한 아이템 타입값
        /// </summary>
        public xXorInt  Type;
        /// <summary>
        /// 인벤토리에서 부여된 아이템 아이디
        /// </summary>
        public xXorInt  ID;
        /// <summary>
        /// 아이템 속성값
        /// </summary>
        public xXorInt  Attr;
        /// <summary>
        /// 아이템 갯수
        /// </summary>
        public xXorLong Count;

        /// <summary>
        /// xRemoteItem Constructor
        /// </summary>
        public xRemoteItem(int Type, int ID, int Attr, long Count)
        {
            // Each int or long is assigned into its xXor field through that type's implicit
            // conversion.
            this.Type   = Type;
                this.ID = ID;
            this.Attr   = Attr;
            this.Count  = Count;
        }

        /// <summary>
        /// xRemoteItem Copy Constructor
        /// </summary>
        public xRemoteItem(xRemoteItem Item)
        {
            if (Item == null) {
                throw new System.ArgumentNullException("Item is null");
            }
            this.Type  = Item.Type;
            this.ID    = Item.ID;
            this.Attr  = Item.Attr;
            this.Count = Item.Count;
        }

        /// <summary>
        /// xRemoteResult 로 부터 xRemoteItem 전달 생성자.
        /// </summary>
        public xRemoteItem(xXorStringTable Item)
        {
            if (Item == null) {
                throw new System.ArgumentNullException("Item is null");
            }
            // The keys must match the field names in the server reply exactly. Each value is cast
            // to string before it is converted.
            this.Type  = xConvert.ToInt32((string)Item["ITEM_TYPE"], 0);
            this.ID    = xConvert.ToInt32((string)Item["ITEM_ID"], 0);
            this.Attr  = xConvert.ToInt32((string)Item["ITEM_ATTR"], 0);
            this.Count = xConvert.ToInt64((string)Item["ITEM_CNT"], 0);
        }

        /// <summary>
        /// string converter
        /// </summary>
        public override string ToString()
        {
            // ID is printed before TYPE, so the output order differs from the order the fields are
            // declared in.
            return string.Format("[BaseItem] ID:{0}, TYPE:{1}, ATTR:{2}, COUNT:{3}", ID, Type, Attr, Count);
        }
    }


}
