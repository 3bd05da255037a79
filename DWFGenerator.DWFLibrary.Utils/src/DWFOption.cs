/*
 * Define Inventor DWF publish options by release, with separate 2D and 3D inheritance chains
 * running R2015 to R2016 to R2017. Each default constructor sets an ID naming its release and
 * dimension, and each copy constructor keeps the ID of the object it copies. ToString gives a
 * display name from Resource rather than the ID.
 */
using System.Xml.Serialization;
using DWFLibrary;

namespace DWFGenerator.DWFLibrary.Utils
{
    public class InvR2015Option_2D : InvOption_2D
    {
        public InvR2015Option_2D()
        {
            ID = "DwfOptions.Inventor.R2015.2D";
        }

        /// <summary>
        /// After the base copy, the ID is taken from obj, not set to this class's default.
        /// </summary>
        public InvR2015Option_2D(InvOption_2D obj) : base(obj)
        {
            ID = obj.ID;
        }
        /// <summary>
        /// The display text comes from the Resource entry, independent of the current ID.
        /// </summary>
        public override string ToString()
        {
            return Resource.publishOptionInvR2015_2D;
        }
    }

    public class InvR2015Option_3D : InvOption_3D
    {
        public InvR2015Option_3D()
        {
            ID = "DwfOptions.Inventor.R2015.3D";
        }
        public InvR2015Option_3D(InvOption_3D obj) : base(obj)
        {
            ID = obj.ID;
        }
        public override string ToString()
        {
            return Resource.publishOptionInvR2015_3D;
        }
    }

    public class InvR2016Option_2D : InvR2015Option_2D
    {
        public InvR2016Option_2D()
        {
            ID = "DwfOptions.Inventor.R2016.2D";
        }
        /// <summary>
        /// Copying a plain InvR2015Option_2D keeps "DwfOptions.Inventor.R2015.2D" as the ID of the
        /// new R2016 object.
        /// </summary>
        public InvR2016Option_2D(InvR2015Option_2D obj) : base(obj)
        {
            ID = obj.ID;
        }
        public override string ToString()
        {
            return Resource.publishOptionInvR2016_2D;
        }
    }
    
    public class InvR2016Option_3D : InvR2015Option_3D
    {
        public InvR2016Option_3D()
        {
            ID = "DwfOptions.Inventor.R2016.3D";
        }
        public InvR2016Option_3D(InvR2015Option_3D obj) : base(obj)
        {
            ID = obj.ID;
        }
        public override string ToString()
        {
            return Resource.publishOptionInvR2016_3D;
        }
    }

    public class InvR2017Option_2D : InvR2016Option_2D
    {
        /// <summary>
        /// Base constructors run first, so the R2015 and R2016 IDs are set and then overwritten,
        /// leaving the R2017 ID.
        /// </summary>
        public InvR2017Option_2D()
        {
            ID = "DwfOptions.Inventor.R2017.2D";
        }
        public InvR2017Option_2D(InvR2016Option_2D obj) : base(obj)
        {
            ID = obj.ID;
        }
        public override string ToString()
        {
            return Resource.publishOptionInvR2017_2D;
        }
    }

    public class InvR2017Option_3D : InvR2016Option_3D
    {
        public InvR2017Option_3D()
        {
            ID = "DwfOptions.Inventor.R2017.3D";
        }
        public InvR2017Option_3D(InvR2016Option_3D obj) : base(obj)
        {
            ID = obj.ID;
        }
        public override string ToString()
        {
            return Resource.publishOptionInvR2017_3D;
        }
    }
}
