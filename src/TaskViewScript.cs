// The quest list screen.
public class TaskViewScript : SceneViewer {
}
