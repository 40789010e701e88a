/*
 * Models a survey as it arrives in JSON. A SurveyResponse wraps a Survey, which wraps a panel. The
 * panel holds a display delay, content items with HTML titles and rating scales, and a list of
 * actions. The panel can look up an action by SurveyActionType by parsing each action's type text
 * into that enum.
 */
using CustomerMobile.Core.Constants;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CustomerMobile.Core.Models.WebResponses.Survey
{
    public class SurveyAnswer
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [JsonProperty("Value")]
        public string Value { get; set; }
    }

    public class SurveyNumber
    {
        [JsonProperty("value")]
        public string Value { get; set; }
        /// <summary>
        /// This property has no JsonProperty attribute, so Json.NET binds it by its own name and
        /// leaves it false when the field is absent.
        /// </summary>
        public bool Selected { get; set; }
    }

    public class SurveyRating
    {
        [JsonProperty("numbers")]
        public List<SurveyNumber> SurveyNumbers { get; set; }

        [JsonProperty("positiveIcon")]
        public string PositiveIcon { get; set; }
        [JsonProperty("negativeIcon")]
        public string NegativeIcon { get; set; }
    }

    public class SurveyContent
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("titleHtml")]
        public string TitleHtml { get; set; }
        [JsonProperty("rating")]
        public SurveyRating Rating { get; set; }
	}

    public class SurveyAction
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }

    public class SurveyPanel
    {
        /// <summary>
        /// The survey manager passes this value straight to Task.Delay, which reads it as
        /// milliseconds.
        /// </summary>
        [JsonProperty("delay")]
        public int Delay { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("actionType")]
        public string ActionType { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("contents")]
        public List<SurveyContent> contents { get; set; }
        [JsonProperty("actions")]
        public List<SurveyAction> actions{ get; set; }

        /// <summary>
        /// Returns the first action whose type text parses to the requested enum value.
        /// Enum.TryParse is called without ignoreCase here, so the text must match the member
        /// name's case. Actions whose type does not parse are skipped.
        /// </summary>
        public SurveyAction GetAction(SurveyActionType type)
        {
            // The actions list must not be null: a panel without an actions list makes this
            // foreach throw.
            foreach (SurveyAction surveyAction in actions)
            {
                if (Enum.TryParse(surveyAction.Type, out SurveyActionType parsedSurveyActionType))
                {
                    if (parsedSurveyActionType == type)
                        return surveyAction;
                }
            }

            // When no action matches, this returns an action with empty type, title and URL
            // instead of null, so callers can read its fields without a null check.
            return new SurveyAction { Type = "", Title = "" , Url = "" };
        }
        /// <summary>
        /// These three methods look up the submit, nothanks and later actions through GetAction.
        /// </summary>
        public SurveyAction GetSubmitAction() { return GetAction(SurveyActionType.submit); }
        public SurveyAction GetNoThanksAction() { return GetAction(SurveyActionType.nothanks); }
        public SurveyAction GetMaybeLaterAction() { return GetAction(SurveyActionType.later); }
    }

	public class Survey
    {
		[JsonProperty("panel")]
		public SurveyPanel panel { get; set; }
    }

	public class SurveyResponse

	{
		[JsonProperty("survey")]
		public Survey survey { get; set; }
	}
}
