/*
 * Plain holder for a number, a name, an int, a bool and a string array, with no logic beyond its
 * properties. Each setter stores the value only when it differs from the current one, and nothing
 * else happens on a change.
 */
namespace ZENROVIK.Helpers
{
    internal class UtilityData
    {
        private string number;

        public string Number
        {
            get { return number; }
            set
            {
                // String != compares contents, so assigning an equal string keeps the existing
                // instance.
                if (value != number)
                {
                    number = value;
                }
            }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                if (value != name)
                {
                    name = value;
                }
            }
        }

        private int intData;

        public int IntData
        {
            get { return intData; }
            set
            {
                if (value != intData)
                {
                    intData = value;
                }
            }
        }

        private bool boolData;

        public bool BoolData
        {
            get { return boolData; }
            set
            {
                if (value != boolData)
                {
                    boolData = value;
                }
            }
        }

        /// <summary>
        /// The array is stored by reference and the inequality test compares references, not
        /// contents, so later changes to the caller's array show through OutList.
        /// </summary>
        private string[] outList;

        public string[] OutList
        {
            get { return outList; }
            set
            {
                if (value != outList)
                {
                    outList = value;
                }
            }
        }
    }
}
