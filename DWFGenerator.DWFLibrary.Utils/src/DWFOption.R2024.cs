/*
 * Defines Inventor 2024, 2025 and 2026 DWF publish options as 2D and 3D inheritance chains, each
 * release deriving from the previous one back to the 2017 option. A class differs from its parent
 * only in its default ID and the localized name ToString returns.
 */
using DWFLibrary;

namespace DWFGenerator.DWFLibrary.Utils
{
    public class InvR2024Option_2D : InvR2017Option_2D
    {
        /// <summary>
        /// Base constructors run first, so this ID replaces whatever the 2017 constructor set; the
        /// 2025 and 2026 constructors replace it again.
        /// </summary>
        public InvR2024Option_2D()
        {
            ID = "DwfOptions.Inventor.R2024.2D";
        }

        /// <summary>
        /// Runs the base copy constructor, then keeps the source's ID, so a converted 2017 option
        /// retains its own ID instead of this class's.
        /// </summary>
        public InvR2024Option_2D(InvR2017Option_2D obj) : base(obj)
        {
            ID = obj.ID;
        }

        /// <summary>
        /// Returns the display name from the resources for the current UI culture.
        /// </summary>
        public override string ToString()
        {
            return Resource.publishOptionInvR2024_2D;
        }
    }

    public class InvR2024Option_3D : InvR2017Option_3D
    {
        public InvR2024Option_3D()
        {
            ID = "DwfOptions.Inventor.R2024.3D";
        }

        public InvR2024Option_3D(InvR2017Option_3D obj) : base(obj)
        {
            ID = obj.ID;
        }

        public override string ToString()
        {
            return Resource.publishOptionInvR2024_3D;
        }
    }

    public class InvR2025Option_2D : InvR2024Option_2D
    {
        public InvR2025Option_2D()
        {
            ID = "DwfOptions.Inventor.R2025.2D";
        }

        public InvR2025Option_2D(InvR2024Option_2D obj) : base(obj)
        {
            ID = obj.ID;
        }

        public override string ToString()
        {
            return Resource.publishOptionInvR2025_2D;
        }
    }

    public class InvR2025Option_3D : InvR2024Option_3D
    {
        public InvR2025Option_3D()
        {
            ID = "DwfOptions.Inventor.R2025.3D";
        }

        public InvR2025Option_3D(InvR2024Option_3D obj) : base(obj)
        {
            ID = obj.ID;
        }

        public override string ToString()
        {
            return Resource.publishOptionInvR2025_3D;
        }
    }

    public class InvR2026Option_2D : InvR2025Option_2D
    {
        public InvR2026Option_2D()
        {
            ID = "DwfOptions.Inventor.R2026.2D";
        }

        public InvR2026Option_2D(InvR2025Option_2D obj) : base(obj)
        {
            ID = obj.ID;
        }

        public override string ToString()
        {
            return Resource.publishOptionInvR2026_2D;
        }
    }

    public class InvR2026Option_3D : InvR2025Option_3D
    {
        public InvR2026Option_3D()
        {
            ID = "DwfOptions.Inventor.R2026.3D";
        }

        /// <summary>
        /// Accepts a 2025 option or any subclass of it, such as another 2026 option.
        /// </summary>
        public InvR2026Option_3D(InvR2025Option_3D obj) : base(obj)
        {
            ID = obj.ID;
        }

        public override string ToString()
        {
            return Resource.publishOptionInvR2026_3D;
        }
    }
}
