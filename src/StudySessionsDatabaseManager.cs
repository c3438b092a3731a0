/*
 * Singleton subclass of DatabaseManager whose only own behavior is naming its table studysessions;
 * everything else is inherited, and SharedInstance returns the one instance.
 */
namespace obvalor
{
    public class StudySessionsDatabaseManager : DatabaseManager
    {
               
        public override string TableName
        {
            get { return "studysessions"; }
        }
        
        public static StudySessionsDatabaseManager SharedInstance()
        {
            return instance;
        }
        
        private StudySessionsDatabaseManager()
        {
        }
        
        private static readonly StudySessionsDatabaseManager instance = new StudySessionsDatabaseManager();
        
        
        
    }
}
