/*
 * Interface for objects whose work time can be replaced or extended by a float.
 */
namespace Pro.Prop
{
    public interface ProcessWorker
    {
        void setWorkTime(float workTime);
        void addWorkTime(float workTime);
    }
}
