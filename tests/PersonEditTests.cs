/*
 * Runs xUnit checks on the person factory. A created person must be new and dirty. A person
 * fetched by name must keep that name and be neither new nor dirty. Assigning an unchanged value
 * must raise no change. Checking rules on a new person must leave it valid.
 */
using BusinessLibrary;
using System.Threading.Tasks;
using Xunit;

public class PersonEditTests
{
  private readonly PersonEdit.Factory _factory = new PersonEdit.Factory();

  [Fact]
  public async Task CreateGivesANewPerson()
  {
    var person = await _factory.CreatePersonEditAsync();
    Assert.True(person.IsNew);
    Assert.True(person.IsDirty);
  }

  [Fact]
  public async Task GetByNameGivesThatPersonOld()
  {
    var ann = _factory.GetPersonEdit("Ann");
    var bob = await _factory.GetPersonEditAsync("Bob");
    Assert.Equal("Ann", ann.Name);
    Assert.Equal("Bob", bob.Name);
    Assert.False(bob.IsNew);
    Assert.False(bob.IsDirty);
  }

  [Fact]
  public void EditTracksOnlyChangedValues()
  {
    var person = _factory.GetPersonEdit("Ann");
    var changed = 0;
    person.PropertyChanged += (s, e) => changed++;
    // The fetched person is already named Ann, so this assignment must neither dirty it nor raise
    // PropertyChanged. The new status below must do both, raising exactly one event.
    person.Name = "Ann";
    Assert.False(person.IsDirty);
    Assert.Equal(0, changed);
    person.Status = "Active";
    Assert.True(person.IsDirty);
    Assert.Equal(1, changed);
  }

  [Fact]
  public void CheckRulesLeavesAPersonValid()
  {
    var person = _factory.CreatePersonEdit();
    person.CheckRules();
    Assert.True(person.IsValid);
  }
}
