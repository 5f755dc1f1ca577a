/*
 * Shows one saved task sequence as a row of task cards. Each card is told its position, the owning
 * TaskModel and the card before it, which chains the cards in display order. The row buttons
 * receive the same TaskModel, and deleting the row is handed to the task sequences panel that the
 * injector resolves.
 */
using UnityEngine;

public class UIPanelTaskSequenceRow : UIPanelSequenceRow
{
    public void Initialize(TaskModel taskModel)
    {
        UIPanelTaskSequences uiPanelTaskSequences = Injector.Resolve<UIPanelTaskSequences>();
        _app = Injector.Resolve<App>();
        _sequenceId = taskModel.id;
        _uiPanelSequences = uiPanelTaskSequences;

        Model.Symbol.TaskSymbol[] taskSymbols = TaskModel.getTaskSymbols(taskModel.id);
        LocalizationService ls = Injector.Resolve<LocalizationService>();

        UICardTaskButtonSelect previous = null;
        for (int i = 0; i < taskSymbols.Length; i++)
        {
            UICardTaskButtonSelect item = Instantiate(SequenceCard, SequenceContent).GetComponent<UICardTaskButtonSelect>();
            Model.Symbol.TaskSymbol task = taskSymbols[i];

            // A symbol without a name gets one translated from its locale key; this changes the
            // symbol object that getTaskSymbols returned.
            if (task.Name == null || task.Name.Length == 0)
                task.Name = ls.Translate(task.Locale);

            item.Initialize(task, i, taskModel, previous);
            previous = item;
        }

        foreach (UIButtonTaskSequenceRow b in RowButtonsPanel.GetComponentsInChildren<UIButtonTaskSequenceRow>())
        {
            b.Initialize(taskModel);
        }

        // The first UIButtonTaskSequenceRow anywhere under the row is initialised here as well,
        // even when the loop above has already reached it.
        UIButtonTaskSequenceRow rowButton = gameObject.GetComponentInChildren<UIButtonTaskSequenceRow>();
        if (rowButton != null)
        {
            rowButton.Initialize(taskModel);
        }
    }

    public override void DeleteSequence()
    {
        ((UIPanelTaskSequences)_uiPanelSequences).DeleteSequence(_sequenceId);
    }
}
