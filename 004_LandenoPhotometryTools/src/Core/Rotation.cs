/*
 * Holds a rotation as a Degree step plus a Direction, and ToCcw rewrites it as the same turn
 * expressed counterclockwise.
 */
namespace Landeno.PhotometryTools.Core
{
    public class Rotation
    {
        public Degree Degree { get; set; }

        public Direction Direction { get; set; }

        public Rotation ToCcw()
        {
            // A new instance is returned even when nothing changes, so the caller can modify the
            // result without touching the original.
            if (this.Direction == Direction.Counterclockwise)
            {
                return new Rotation { Degree = this.Degree, Direction = this.Direction };
            }

            // Any direction other than counterclockwise is treated as clockwise: 90 becomes 270,
            // 180 stays 180, and 0 or any unlisted Degree gives Degree0.
            var newDegree = Degree.Degree0;
            switch(this.Degree)
            {
                case Degree.Degree90:
                    newDegree = Degree.Degree270;
                    break;
                case Degree.Degree180:
                    newDegree = Degree.Degree180;
                    break;
                case Degree.Degree270:
                    newDegree = Degree.Degree90;
                    break;
                default:
                    break;
            }

            return new Rotation { Degree = newDegree, Direction = Direction.Counterclockwise };
        }
    }
}
